/// <summary>
/// Player mood; its integer value indexes pairs in ViewField.config.
/// </summary>
public enum PlayerStatus
{
    normal,
    calm,
    mad
}
