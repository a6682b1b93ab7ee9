// Stand-in for the Firebase Analytics namespace, which AdsController only names in a using.
// A namespace is only seen from another assembly through a type, so it holds one internal class.
namespace Firebase.Analytics
{
    internal class Placeholder
    {
    }
}
