public enum AllEvent
{
    // Sent by GameManager when the logged-in session ends: a drop after login, or a relogin.
    LogOut = 200
}
