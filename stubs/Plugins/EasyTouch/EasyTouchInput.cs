// Replaces the EasyTouch input settings the game writes: the finger that drives the on-screen joystick.
public static class EasyTouchInput
{
    // -1 while no finger holds the joystick.
    public static int JoystickFingerIndex = -1;
}
