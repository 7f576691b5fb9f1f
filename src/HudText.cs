/*
 * Pops up floating text at a target's position. Each call spawns a pooled TextMeshPro label
 * showing either a score or "N Up". The label is tweened 1.5 units upward over one second and
 * returned to the pool when the tween completes.
 */
using DG.Tweening;
using Rooster;
using TMPro;
using UnityEngine;

public class HudText
{
    public static void ShowScore(Transform target, int score)
    {
        var label = PoolUtils.Spawn<TextMeshPro>("Pool_Text", target.position, Quaternion.identity);
        label.text = score.ToString();
        label.transform.DOMoveY(label.transform.position.y + 1.5f, 1).OnComplete(() => { PoolUtils.Despawn(label.transform); });
    }

    public static void ShowLife(Transform target, int life)
    {
        var label = PoolUtils.Spawn<TextMeshPro>("Pool_Text", target.position, Quaternion.identity);
        label.text = life + " Up";
        label.transform.DOMoveY(label.transform.position.y + 1.5f, 1).OnComplete(() => { PoolUtils.Despawn(label.transform); });
    }
}
