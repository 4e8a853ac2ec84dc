/*
 * Defines named asset storage: fetching hands the asset to a callback, alongside saving and an
 * existence check.
 */
using System;
using UnityEngine;

namespace Core.Asset
{
	internal interface IAssetManager
    {
		void GetAsset(string assetName, Action<UnityEngine.Object> callback);

		void SaveAsset(string assetName, UnityEngine.Object asset);

		bool HasAsset(string assetName);
    }
}
