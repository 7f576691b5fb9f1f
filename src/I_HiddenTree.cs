/*
 * Item subclass of BaseItem with no members of its own.
 */
using Rooster;
using UnityEngine;

public class I_HiddenTree : BaseItem
{
}
