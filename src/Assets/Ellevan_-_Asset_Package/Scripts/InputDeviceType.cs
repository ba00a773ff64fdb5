/// <summary>
/// Four input device kinds: keyboard with mouse, or one of three gamepad families.
/// </summary>
public enum InputDeviceType
{
    KeyboardMouse,
    XInputGamepad,
    DualshockGamepad,
    NintendoSwitchGamepad,
}
