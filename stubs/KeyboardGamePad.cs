// Stand-in for the Xbox 360 controller, which these machines do not have: before the game opens
// its window it attaches an SDL virtual game controller, which MonoGame connects as PlayerIndex.One
// (a real controller becomes another player index), and drives it from the keyboard: arrow keys
// move the left thumbstick, Space pulls the right trigger, A, B, X and Y press those buttons,
// Enter presses Start and Backspace presses Back.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace PrairieDogMassacre
{
    internal static unsafe class KeyboardGamePad
    {
        const string Sdl = "libSDL2-2.0.so.0";

        public const int A = 0, B = 1, X = 2, Y = 3, Back = 4, Start = 6;
        public const int LeftX = 0, LeftY = 1, RightTrigger = 5;

        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, update, setPlayerIndex, rumble, rumbleTriggers, setLED, sendEffect;
        }

        [DllImport(Sdl)] static extern int SDL_InitSubSystem(uint flags);
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern void SDL_AddEventWatch(delegate* unmanaged<IntPtr, IntPtr, int> filter, IntPtr userdata);

        static IntPtr joystick;
        static bool left, right, up, down;

        [ModuleInitializer]
        internal static void Attach()
        {
            SDL_InitSubSystem(0x200);
            VirtualJoystickDesc desc = new VirtualJoystickDesc { version = 1, type = 1, naxes = 6, nbuttons = 15, button_mask = 0x7fff, axis_mask = 0x3f };
            joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtualEx(ref desc));
            SDL_AddEventWatch(&OnEvent, IntPtr.Zero);
        }

        public static void SetButton(int button, bool pressed)
        {
            SDL_JoystickSetVirtualButton(joystick, button, (byte)(pressed ? 1 : 0));
        }

        public static void SetAxis(int axis, short value)
        {
            SDL_JoystickSetVirtualAxis(joystick, axis, value);
        }

        [UnmanagedCallersOnly]
        static int OnEvent(IntPtr userdata, IntPtr sdlEvent)
        {
            uint type = *(uint*)sdlEvent;
            if (type == 0x300 || type == 0x301)
                Key(*(int*)((byte*)sdlEvent + 20), type == 0x300);
            return 1;
        }

        static void Key(int key, bool pressed)
        {
            switch (key)
            {
                case 'a': SetButton(A, pressed); return;
                case 'b': SetButton(B, pressed); return;
                case 'x': SetButton(X, pressed); return;
                case 'y': SetButton(Y, pressed); return;
                case '\r': SetButton(Start, pressed); return;
                case '\b': SetButton(Back, pressed); return;
                // A real Xbox 360 trigger reports analog positions, but this one jumps between 0
                // and fully pulled.
                case ' ': SetAxis(RightTrigger, pressed ? short.MaxValue : (short)0); return;
                case 0x4000004F: right = pressed; break;
                case 0x40000050: left = pressed; break;
                case 0x40000051: down = pressed; break;
                case 0x40000052: up = pressed; break;
                default: return;
            }
            // Unlike a real analog thumbstick, each axis is only centered or pushed fully to one
            // end. Holding opposite directions, or neither, gives 0.
            SetAxis(LeftX, (short)(left == right ? 0 : left ? short.MinValue : short.MaxValue));
            SetAxis(LeftY, (short)(up == down ? 0 : up ? short.MinValue : short.MaxValue));
        }
    }
}
