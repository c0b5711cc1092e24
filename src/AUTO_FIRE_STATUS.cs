/// <summary>
/// State of the auto-fire button. Stop is not the default value, so AutofireController's first
/// set in Awake refreshes the button.
/// </summary>
public enum AUTO_FIRE_STATUS
{
    Fire,
    Stop,
}
