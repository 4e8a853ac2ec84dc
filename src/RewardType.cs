/*
 * Lists reward kinds; RT_Begin is zero, followed by diamond and item.
 */
using UnityEngine;

public enum RewardType
{
    RT_Begin,
    RT_Diamond,
    RT_Item
}
