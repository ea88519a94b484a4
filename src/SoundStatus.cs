/// <summary>
/// Values of the "playsound" PlayerPrefs key as bowl, guiscript and menusript use them. A missing
/// key (0) is neither, so it leaves the sources as they are.
/// </summary>
public enum SoundStatus
{
    UNMUTE = 1,
    MUTE = 2
}
