/*
 * Declares an empty internal class whose only constructor does nothing.
 */
namespace SELMERIA.Systems.DeviceManager
{
    class EmptyClassCodeTemplate
    {
        public EmptyClassCodeTemplate()
        {

        }
    }
}
