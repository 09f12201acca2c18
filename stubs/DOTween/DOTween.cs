// Stand-in for DOTween: the scripts only name the namespace in using lines, so it holds one empty type.
namespace DG.Tweening
{
    public static class DOTween { }
}
