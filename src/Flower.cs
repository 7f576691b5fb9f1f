/*
 * Flower adds nothing of its own and behaves exactly as BaseItem.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class Flower : BaseItem {
}
