/*
 * Plain data model for a magic effect: start position, lifetime and damage, with no behavior.
 */
using UnityEngine;

public class ModelMagic : Core.MVC.Model
{
	public Vector3 initPos;
	public int validity;	// 有效时间
	public int demage;
}
