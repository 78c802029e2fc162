/*
 * Contract for a desktop form that holds a device agent, registers handlers, creates or recalls
 * function forms by integer ID, and resets its function list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI

{
    public interface InterfaceDvsDesktopForm 
    {
        DeviceAppAgent GetDeviceAgent();
        void SetDeviceAgent(DeviceAppAgent aDA);
        void RegisterHandlers();
        Form CreateOrRecallFuncForm(int aFuncID);
        string GetFuncTitle(int aFuncID);
        void ResetFuncList(List<FuncMenuElement> aList);
    }

}
