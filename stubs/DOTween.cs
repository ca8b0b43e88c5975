// Stand-in for the DOTween tween library, which LevelManager imports but does not call: the
// namespace only has to exist for that using to compile.
namespace DG.Tweening {
}
