/*
 * Declares an empty public class with only a parameterless constructor.
 */
using System.ServiceProcess;

namespace SELMERIA.Systems.DMP.Comm
{
    public class XpDevice
    {
        public XpDevice()
        {                                              
        }
    }

}
