// Stand-in for UnityEngine.SocialPlatforms, which the scripts only import: an empty declaration makes the namespace exist.
namespace UnityEngine.SocialPlatforms { }
