// Stand-in for Unity's Standard Assets: the scripts only name UnityStandardAssets.Utility in using lines, so it holds one empty type.
namespace UnityStandardAssets.Utility
{
    public static class Utility { }
}
