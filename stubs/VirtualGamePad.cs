// Stand-in for a game controller device: there is none on these machines. It attaches a virtual
// SDL game controller in-process, to the same SDL library MonoGame loaded, so GamePad.GetState
// sees it like a real one. Used by the tests and by the keyboard start.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BugRace
{
    public class VirtualGamePad
    {
        // SDL_GameControllerButton numbers; a virtual game controller maps its buttons in this order.
        public const int A = 0, B = 1, X = 2, Y = 3, Back = 4, Start = 6;
        public const int DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14;
        private const int Buttons = 15, Axes = 6, LeftX = 0, LeftY = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        private delegate int AttachVirtualEx(ref VirtualJoystickDesc desc);
        private delegate IntPtr JoystickOpen(int deviceIndex);
        private delegate int IndexCall(int deviceIndex);
        private delegate int InstanceID(IntPtr joystick);
        private delegate void JoystickClose(IntPtr joystick);
        private delegate int SetVirtualButton(IntPtr joystick, int button, byte value);
        private delegate int SetVirtualAxis(IntPtr joystick, int axis, short value);
        private delegate int NumJoysticks();
        private delegate void ControllerUpdate();

        private static IntPtr Sdl;
        private static readonly System.Collections.Generic.Dictionary<string, Delegate> Functions = new System.Collections.Generic.Dictionary<string, Delegate>();
        private static readonly IntPtr Name = Marshal.StringToHGlobalAnsi("Virtual Controller");

        private IntPtr Joystick;
        private int Instance = -1;

        public bool IsPluggedIn { get { return Joystick != IntPtr.Zero; } }

        private static T Call<T>(string name) where T : Delegate
        {
            if (Sdl == IntPtr.Zero)
            {
                // The library beside the app is the one MonoGame loads; elsewhere the system's.
                string Local = Path.Combine(AppContext.BaseDirectory, "runtimes", "linux-x64", "native", "libSDL2-2.0.so.0");
                Sdl = NativeLibrary.Load(File.Exists(Local) ? Local : "libSDL2-2.0.so.0");
            }
            // Looked up once: the keyboard start sets every button each frame.
            if (!Functions.TryGetValue(name, out Delegate Function))
            {
                Function = Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(Sdl, name));
                Functions[name] = Function;
            }
            return (T)Function;
        }

        /// <summary>
        /// Attaches a new controller. SDL must already be started, which the Game constructor does.
        /// </summary>
        public VirtualGamePad()
        {
            PlugIn();
        }

        public void PlugIn()
        {
            if (IsPluggedIn) return;
            var Desc = new VirtualJoystickDesc { version = 1, type = 1, naxes = Axes, nbuttons = Buttons, name = Name };
            int Index = Call<AttachVirtualEx>("SDL_JoystickAttachVirtualEx")(ref Desc);
            if (Index < 0) throw new InvalidOperationException("SDL could not attach a virtual controller");
            Joystick = Call<JoystickOpen>("SDL_JoystickOpen")(Index);
            Instance = Call<InstanceID>("SDL_JoystickInstanceID")(Joystick);
            Refresh();
        }

        public void Unplug()
        {
            if (!IsPluggedIn) return;
            int Count = Call<NumJoysticks>("SDL_NumJoysticks")();
            for (int i = 0; i < Count; i++)
            {
                if (Call<IndexCall>("SDL_JoystickGetDeviceInstanceID")(i) == Instance)
                {
                    Call<JoystickClose>("SDL_JoystickClose")(Joystick);
                    Call<IndexCall>("SDL_JoystickDetachVirtual")(i);
                    break;
                }
            }
            Joystick = IntPtr.Zero;
            Refresh();
        }

        public void Press(int button) { SetButton(button, true); }

        public void Release(int button) { SetButton(button, false); }

        public void SetButton(int button, bool down)
        {
            if (!IsPluggedIn) return;
            Call<SetVirtualButton>("SDL_JoystickSetVirtualButton")(Joystick, button, (byte)(down ? 1 : 0));
            Refresh();
        }

        /// <summary>
        /// Left stick in XNA's sense, -1 to 1 with up positive; SDL's Y axis points down.
        /// </summary>
        public void SetLeftStick(float x, float y)
        {
            if (!IsPluggedIn) return;
            Call<SetVirtualAxis>("SDL_JoystickSetVirtualAxis")(Joystick, LeftX, (short)(x * 32767));
            Call<SetVirtualAxis>("SDL_JoystickSetVirtualAxis")(Joystick, LeftY, (short)(-y * 32767));
            Refresh();
        }

        // Pushes the new values to SDL now, so the next GamePad.GetState reads them.
        private static void Refresh()
        {
            Call<ControllerUpdate>("SDL_GameControllerUpdate")();
        }
    }
}
