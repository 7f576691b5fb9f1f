using DG.Tweening;
using Rooster;
using TMPro;
using UnityEngine;

public class HudText
{
    public static void ShowScore(Transform target, int score)
    {
        var txtTrans = PoolUtils.Spawn<TextMeshPro>("Pool_Text", target.position, Quaternion.identity);
        txtTrans.text = score.ToString();
        // The pooled text rises 1.5 units over one second and then goes back to the pool.
        txtTrans.transform.DOMoveY(txtTrans.transform.position.y + 1.5f, 1).OnComplete(() => { PoolUtils.Despawn(txtTrans.transform); });
    }

    public static void ShowLife(Transform target, int life)
    {
        var txtTrans = PoolUtils.Spawn<TextMeshPro>("Pool_Text", target.position, Quaternion.identity);
        txtTrans.text = life + " Up";
        txtTrans.transform.DOMoveY(txtTrans.transform.position.y + 1.5f, 1).OnComplete(() => { PoolUtils.Despawn(txtTrans.transform); });
    }
}
