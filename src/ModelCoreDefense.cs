/*
 * Core block of a defense building that also carries its attack settings and a bullet model loaded
 * from bulletID; InitDefense follows the block's Init.
 */
using AssemblyCSharp;
using Core.CSV;
using UnityEngine;

public class ModelCoreDefense : ModelBlock
{
	public float attackInterval;
	public float searchRadius;
	public ModelBullet modelBullet;
	public int indicatorType;
	public int attackHeight;
	
	public void InitDefense(float interval, float radius, string bulletID, int indicator, int height) 
	{
		attackInterval = interval;
		searchRadius = radius;
		indicatorType = indicator;
		attackHeight = height;
		modelBullet = new ModelBullet();
		modelBullet.Init(bulletID);
	}
}
