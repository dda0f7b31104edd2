// Stand-in for the DOTween tween engine's DG.Tweening namespace (plug-in not shipped): SoundManager imports it but uses none of its members (its fades run on GoKit).
namespace DG.Tweening
{
}
