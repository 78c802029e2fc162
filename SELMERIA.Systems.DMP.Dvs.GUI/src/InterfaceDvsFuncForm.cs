/*
 * Contract for a function form that can reload and register handlers.
 */
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI

{
    public interface InterfaceDvsFuncForm 
    {
        void Reload();
        void RegisterHandlers();
    }

}
