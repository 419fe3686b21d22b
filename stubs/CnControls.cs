// Stand-in for CnControls, the on-screen joystick package, which no registry serves: its axes and
// buttons are the ones that the host holds in the engine stand-in (Host.SetAxis, Host.SetButton).
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => UnityEngine.Input.Axis(axisName);
        public static bool GetButton(string buttonName) => UnityEngine.Input.Button(buttonName);
    }
}
