// Stand-in for the Google sign-in plugin's callback type; sign-in itself is not rebuilt.
namespace GoogleSignIn.Unity
{
    public delegate void GLoginCallback(string param);
}
