/*
 * Declares a class that holds no state and whose constructor does nothing.
 */
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class LocalXpDevice
    {
        public LocalXpDevice()
        {        
        }
    }
}
