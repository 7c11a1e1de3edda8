// Replacement for the on-screen joystick package (CnControls): its axes and buttons read the
// engine stand-in's Input.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return UnityEngine.Input.GetAxis(axisName); }
        public static bool GetButtonDown(string buttonName) { return UnityEngine.Input.GetButtonDown(buttonName); }
    }
}
