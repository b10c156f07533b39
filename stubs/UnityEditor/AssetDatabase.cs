// Stand-in for Unity's editor (UnityEditor.dll): the asset database's paths. Its state lives in
// UnityEngine.dll, so the copy that ShopSaver loads by file sees what the host registered.
using UnityEngine;

namespace UnityEditor
{
	public static class AssetDatabase
	{
		public static void CreateAsset(Object asset, string path)
		{
			asset.m_strAssetPath = path;
		}

		// "" for what is no asset.
		public static string GetAssetPath(Object assetObject)
		{
			return assetObject != null ? assetObject.m_strAssetPath : "";
		}
	}
}
