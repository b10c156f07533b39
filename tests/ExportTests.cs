/*
 * Checks the XML that ShopSaver writes for prefabs. Each test builds objects in code, uses
 * AssetDatabase to give meshes and textures asset paths, and exports through ShopSaver. It then
 * reads the file back from both of ShopSaver's folders, which must hold the same text, and looks
 * at the root GameObject element. The asserts fix the element names, the order of components and
 * children, how references are written (hex hash codes, "0" for null, "undefined" for a null
 * string), and how particle and skinned parts are folded together.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class ExportTests : GameTest
{
	/// <summary>
	/// Holds one field of each kind the exporter writes: a vector, a colour, GameObject and Camera
	/// references both set and left null, and a string.
	/// </summary>
	public class Probe : MonoBehaviour
	{
		public Vector3 offset = new Vector3(1, 2, 3);
		public Color tint = Color.white;
		public GameObject target;
		public GameObject unset;
		public Camera view;
		public Camera none;
		public string text;
	}

	// ShopSaver's two folders; on this machine they are file names in the folder it runs in.
	static string Folder(string strConstant)
	{
		// The folders are private constants, so their literal values are read through reflection.
		return (string)typeof(ShopSaver).GetField(strConstant, BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
	}

	static XElement Exported(string strName)
	{
		string strXml = File.ReadAllText(Folder("prefabsPath") + strName + ".xml");
		// The copy folder must hold the same text as the main one.
		Assert.Equal(strXml, File.ReadAllText(Folder("prefabsCopyPath") + strName + ".xml"));
		return XDocument.Parse(strXml).Root.Element("GameObject");
	}

	static string[] Names(XElement parent)
	{
		return parent.Elements().Select(e => e.Name.LocalName).ToArray();
	}

	/// <summary>
	/// Registers the asset under the given path, so that the exporter can write that path.
	/// </summary>
	static T Asset<T>(T asset, string strPath) where T : UnityEngine.Object
	{
		AssetDatabase.CreateAsset(asset, strPath);
		return asset;
	}

	static Material Material(string strShader, string strTexture)
	{
		var material = new Material(new Shader { name = strShader }) { name = strShader + " material" };
		material.mainTexture = Asset(new Texture2D(), strTexture);
		return material;
	}

	[Fact]
	public void APrefabIsExportedWithItsChildrenAndComponents()
	{
		var prefab = new GameObject("Rock") { tag = "Shop" };
		prefab.transform.localPosition = new Vector3(1, 2, 3);
		prefab.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		prefab.AddComponent<SphereCollider>().radius = 1.5f;
		prefab.AddComponent<CapsuleCollider>().direction = 2;
		prefab.AddComponent<MeshFilter>().sharedMesh = Asset(new Mesh(), "Assets/Meshes/Rock.asset");
		Material material = Material("Swiatlo Akwarium", "Assets/Textures/Rock.png");
		material.SetTexture("_Swiatlo", Asset(new Texture2D(), "Assets/Textures/Light.png"));
		prefab.AddComponent<MeshRenderer>().sharedMaterial = material;

		var emitter = new GameObject("Bubbles");
		emitter.transform.parent = prefab.transform;
		emitter.AddComponent<ParticleEmitter>();
		emitter.AddComponent<ParticleRenderer>().sharedMaterial = Material("Particles", "Assets/Textures/Bubble.png");
		emitter.AddComponent<EllipsoidParticle>().oneShot = true;
		emitter.AddComponent<ParticleAnimator>();
		var eye = new GameObject("Eye");
		eye.transform.parent = prefab.transform;
		Camera COCamera = eye.AddComponent<Camera>();
		COCamera.targetTexture = new RenderTexture { name = "Eye Target" };
		var bare = new GameObject("No Filter");
		bare.transform.parent = prefab.transform;
		bare.AddComponent<MeshRenderer>();
		var screenEye = new GameObject("Screen Eye");
		screenEye.transform.parent = prefab.transform;
		screenEye.AddComponent<Camera>();
		Probe COProbe = prefab.AddComponent<Probe>();
		COProbe.target = eye;
		COProbe.view = COCamera;
		COProbe.text = null;

		ShopSaver.RippCustom(prefab);
		// Null is passed as well, and the Rock files read below are still expected.
		ShopSaver.RippCustom(null);

		XElement go = Exported("Rock");
		Assert.Equal(prefab.GetHashCode().ToString("X"), (string)go.Attribute("Hash"));
		Assert.Equal("Shop", (string)go.Element("tag"));
		XElement components = go.Element("Components");
		// The MeshFilter gets no entry of its own; its mesh path appears as the renderer's vector
		// element. Probe is listed as MonoBehaviour.
		Assert.Equal(new[] { "Transform", "BoxCollider", "SphereCollider", "CapsuleCollider", "MeshRenderer", "MonoBehaviour" }, Names(components));
		Assert.Equal("3", (string)components.Element("Transform").Element("global_pZ"));
		Assert.Equal("2", (string)components.Element("CapsuleCollider").Element("Direction"));
		XElement renderer = components.Element("MeshRenderer");
		Assert.Equal("Swiatlo Akwarium", (string)renderer.Element("shader").Attribute("Name"));
		Assert.Equal("Assets/Textures/Light.png", (string)renderer.Element("shader").Element("LightTexture"));
		// No light-alpha texture was set, so the element is present but empty.
		Assert.Equal("", (string)renderer.Element("shader").Element("LightAlphaTexture"));
		Assert.Equal("Assets/Meshes/Rock.asset", (string)renderer.Element("vector"));
		Assert.Equal("Assets/Textures/Rock.png", (string)renderer.Element("texture"));
		XElement probe = components.Element("MonoBehaviour");
		Assert.Equal("2", (string)probe.Element("offset").Element("Y"));
		Assert.Equal(eye.GetHashCode().ToString("X"), (string)probe.Element("target").Element("Hash"));
		// A null GameObject reference gives a Hash of "0", while a null Camera gives plain "0".
		Assert.Equal("0", (string)probe.Element("unset").Element("Hash"));
		Assert.Equal(COCamera.GetHashCode().ToString("X"), (string)probe.Element("view"));
		Assert.Equal("0", (string)probe.Element("none"));
		Assert.Equal("undefined", (string)probe.Element("text"));

		XElement[] children = go.Element("Children").Elements("GameObject").ToArray();
		XElement particles = children[0].Element("Components");
		// Five components give four entries: the particle renderer's texture and the ellipsoid's
		// oneShot both appear on the ParticleEmitter element.
		Assert.Equal(new[] { "Transform", "ParticleEmitter", "MonoBehaviour", "ParticleAnimator" }, Names(particles));
		Assert.Equal("Assets/Textures/Bubble.png", (string)particles.Element("ParticleEmitter").Element("Texture"));
		Assert.Equal("True", (string)particles.Element("ParticleEmitter").Element("OneShot"));
		// A render target is written as its ToString text, and a camera without one gives an empty
		// element. A MeshRenderer without a filter is left out.
		Assert.Equal("Eye Target (RenderTexture)", (string)children[1].Element("Components").Element("Camera").Element("targetTexture"));
		Assert.Equal(new[] { "Transform" }, Names(children[2].Element("Components")));
		Assert.Equal("", (string)children[3].Element("Components").Element("Camera").Element("targetTexture"));
	}

	[Fact]
	public void ASkinnedChildIsFoldedIntoItsParent()
	{
		var fish = new GameObject("Skinned Fish");
		var body = new GameObject("Body");
		body.transform.parent = fish.transform;
		SkinnedMeshRenderer COSkin = body.AddComponent<SkinnedMeshRenderer>();
		COSkin.sharedMesh = Asset(new Mesh(), "Assets/Meshes/Fish.fbx");
		COSkin.sharedMaterial = Material("Diffuse", "Assets/Textures/Fish.png");

		// Each call writes a single path, so the scene is saved to both folders for the comparison
		// made in Exported.
		ShopSaver.SaveXmlScene(fish, Folder("prefabsPath") + "Skinned Fish.xml");
		ShopSaver.SaveXmlScene(fish, Folder("prefabsCopyPath") + "Skinned Fish.xml");

		XElement go = Exported("Skinned Fish");
		Assert.Null(go.Element("Children"));
		// The skinned child is folded into its parent. The Children element disappears, and the
		// SkinnedMeshRenderer comes before the Transform.
		Assert.Equal(new[] { "SkinnedMeshRenderer", "Transform" }, Names(go.Element("Components")));
		Assert.Equal("Assets/Meshes/Fish.fbx", (string)go.Element("Components").Element("SkinnedMeshRenderer").Element("vector"));
	}

	[Fact]
	public void SetObjectExportsEachShopItemsPrefab()
	{
		var prefab = new GameObject("Shop Shell");
		Host.RegisterResource("Export/Shell", prefab);
		ShopSaver saver = new ShopSaver { items = new[] { new ShopItem { name = "Shell", resource_name = "Export/Shell" } } };

		// The item is found by field name. Its resource is loaded and written under the prefab's
		// own name, not the item's.
		ShopSaver.SetObject("items", saver);

		Assert.Equal("Shop Shell", (string)Exported("Shop Shell").Attribute("Name"));
		// The prefab was only registered as a resource and never made an asset, and its asset path
		// is expected to be empty.
		Assert.Equal("", ShopSaver.GetAssetPath(prefab));
	}
}
