/*
 * Serializes a GameObject hierarchy into XML documents whose root element is UnityScene and saves
 * each one under both prefab folders. RippCustom saves one object, and SetObject saves every
 * prefab listed in a ShopSaver's items. AddGameObject walks the hierarchy recursively and hands
 * each component to AddComponent, which picks a writer by the component's exact type name. Every
 * value ends up as a leaf element built by AddChild. Asset paths come from the editor's
 * AssetDatabase, reached by reflection, and SetObject must set the static root name before
 * serializing so that alias IDs carry the right prefix.
 */
using System;
using System.Reflection;
using System.Xml;
using UnityEngine;

public class ShopSaver
{
    /// <summary>
    /// Primary output folder; every save writes the same XML here and then to the copy folder
    /// below, under the file name "&lt;object name&gt;.xml".
    /// </summary>
    private const string prefabsPath = "D:\\iQuarium 2\\WP7\\xQuarium\\xQuariumContent\\Prefabs\\";
    private const string prefabsCopyPath = "D:\\iQuarium 2 - Kopia\\WP7\\xQuarium\\xQuariumContent\\Prefabs\\";
    /// <summary>
    /// Shop entries read by SetObject; each entry's resource_name is a path passed to
    /// Resources.Load, and AddItem also uses its name.
    /// </summary>
    public ShopItem[] items;
    /// <summary>
    /// Editor assembly, loaded on the first GetAssetPath call and reused for the rest of the
    /// process.
    /// </summary>
    private static Assembly editor = null;
    /// <summary>
    /// Prefix for alias IDs written by AddAlias; SetObject sets it to each prefab's name, and it
    /// stays empty until SetObject runs.
    /// </summary>
    private static string currentRootObjectName = string.Empty;

    /// <summary>
    /// Saves one object's hierarchy twice, once to each prefab folder; a null argument writes
    /// nothing.
    /// </summary>
    public static void RippCustom(GameObject custom)
    {
        if (custom != null)
        {
            ShopSaver.SaveXmlScene(custom, prefabsPath + custom.name + ".xml");
            ShopSaver.SaveXmlScene(custom, prefabsCopyPath + custom.name + ".xml");
        }
    }

    /// <summary>
    /// Looks up an asset's project path by calling the static AssetDatabase.GetAssetPath through
    /// reflection, so this class needs no compile-time reference to the editor assembly. If the DLL
    /// is not at the fixed install path, LoadFile throws and no XML is saved.
    /// </summary>
    public static string GetAssetPath(UnityEngine.Object obj)
    {
        if (ShopSaver.editor == null)
        {
            // Loaded only once; later calls reuse the cached assembly.
            ShopSaver.editor = Assembly.LoadFile(System.IO.Path.GetFullPath("C:/Program Files/Unity/Editor/Data/lib/UnityEditor.dll"));
        }
        Type type = ShopSaver.editor.GetType("UnityEditor.AssetDatabase");
        // The target is null because the invoked method is static; the result is cast straight to
        // string.
        return (string) type.InvokeMember("GetAssetPath", BindingFlags.InvokeMethod, null, null, new object[] { obj });
    }

    /// <summary>
    /// Saves each prefab in the ShopSaver's items to both folders, and also appends it to a
    /// combined UnityScene document built in this method. A value that is not a ShopSaver,
    /// including null, yields a document with only the root element and writes no file.
    /// </summary>
    public static void SetObject(string name, object value)
    {
        ShopSaver saver = value as ShopSaver;
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode node = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
        xmlDoc.AppendChild(node);
        XmlElement parent = xmlDoc.CreateElement("UnityScene");
        xmlDoc.AppendChild(parent);
        if (saver != null)
        {
            for (int i = 0; i < saver.items.Length; i++)
            {
                string resource_name = saver.items[i].resource_name;
                // The cast gives null both for a missing resource and for a resource that is not a
                // GameObject, and the branch below skips either one.
                GameObject gameObject = Resources.Load(resource_name) as GameObject;
                if (gameObject == null)
                {
                    Debug.LogWarning("Shop Saver -> SetObject -> no resource " + resource_name);
                    continue;
                }
                // Has to be set before the prefab is serialized, so that alias IDs written during
                // the walk use this prefab's name.
                ShopSaver.currentRootObjectName = gameObject.name;
                ShopSaver.AddGameObject(xmlDoc, parent, gameObject);
                // Items whose prefabs share a name write to the same file, and the last one wins.
                string filename = prefabsPath + gameObject.name + ".xml";
                ShopSaver.SaveXmlScene(gameObject, filename);
                filename = prefabsCopyPath + gameObject.name + ".xml";
                ShopSaver.SaveXmlScene(gameObject, filename);
            }
        }
    }

    /// <summary>
    /// Builds a fresh document for one hierarchy and writes it to disk; XmlDocument.Save replaces
    /// any file already at that path.
    /// </summary>
    public static void SaveXmlScene(GameObject gameObject, string filename)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlNode node = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
        xmlDoc.AppendChild(node);
        XmlElement parent = xmlDoc.CreateElement("UnityScene");
        xmlDoc.AppendChild(parent);
        ShopSaver.AddGameObject(xmlDoc, parent, gameObject);
        xmlDoc.Save(filename);
    }

    /// <summary>
    /// Entry point for recursion; child objects also come back through here.
    /// </summary>
    private static void AddGameObject(XmlDocument xmlDoc, XmlElement parent, GameObject gameObject)
    {
        ShopSaver.AddGameObject(xmlDoc, parent, gameObject, gameObject.GetHashCode());
    }

    /// <summary>
    /// Writes one GameObject element with Name, a hexadecimal Hash and its tag, then either its
    /// children or a skinned child's renderer, then its components. The element is appended to
    /// parent only at the end, after everything inside it is filled.
    /// </summary>
    private static void AddGameObject(XmlDocument xmlDoc, XmlElement parent, GameObject gameObject, int customHash)
    {
        XmlElement element = xmlDoc.CreateElement("GameObject");
        element.SetAttribute("Name", gameObject.name);
        // Hash is written in uppercase hex with no prefix, so 255 becomes "FF". MonoBehaviour
        // fields that point to this object write the same format, which lets a reader match them
        // up.
        element.SetAttribute("Hash", string.Format("{0:X}", gameObject.GetHashCode()));
        ShopSaver.AddChild<string>(xmlDoc, element, "tag", gameObject.tag);

        int childCount = gameObject.transform.childCount;
        SkinnedMeshRenderer skinnedRenderer = null;
        // Only direct children are checked, and the loop stops at the first one with a
        // SkinnedMeshRenderer, so only that renderer is kept.
        for(int i=0;i<childCount;i++)
        {
            skinnedRenderer = gameObject.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
            if(skinnedRenderer != null)
            {
                Debug.Log("powinno olac childy...");
                break;
            }
        }

        // A skinned child turns off recursion for every child. With children A (plain) and B
        // (skinned), no Children element is written, and B's renderer is stored among this
        // object's components, while A is not written at all.
        if(childCount > 0 && skinnedRenderer == null)
        {
            Debug.Log("childy");
            XmlElement childrenElement = xmlDoc.CreateElement("Children");
            foreach(Transform t in gameObject.transform)
            {
                ShopSaver.AddGameObject(xmlDoc, childrenElement, t.gameObject);
            }
            element.AppendChild(childrenElement);
        }

        Component[] components = gameObject.GetComponents<Component>();
        // GetComponents always returns the object's Transform, so the Components element is
        // written for every GameObject.
        if (components.Length > 0 || skinnedRenderer != null)
        {
            XmlElement componentsElement = xmlDoc.CreateElement("Components");
            // The skinned child's renderer comes first, ahead of this object's own Transform and
            // other components.
            if(skinnedRenderer != null)
            {
                ShopSaver.AddComponent(xmlDoc, componentsElement, skinnedRenderer);
            }
            for (int j = 0; j < components.Length; j++)
            {
                ShopSaver.AddComponent(xmlDoc, componentsElement, components[j]);
            }
            element.AppendChild(componentsElement);
        }
        parent.AppendChild(element);
    }

    /// <summary>
    /// Creates a temporary instance of the item's prefab, writes its renderers and root transform
    /// under an Item element, and then destroys the instance at once. A resource that fails to load
    /// or cast makes instance null, and the calls that follow throw.
    /// </summary>
    private static void AddItem(XmlDocument xmlDoc, XmlElement parent, ShopItem item)
    {
        GameObject instance = UnityEngine.Object.Instantiate(Resources.Load(item.resource_name)) as GameObject;
        XmlElement element = xmlDoc.CreateElement("Item");
        element.SetAttribute("Name", item.name);
        XmlElement prefabNameElement = xmlDoc.CreateElement("PrefabName");
        prefabNameElement.InnerText = item.resource_name;
        element.AppendChild(prefabNameElement);
        // The instance supplies the renderers and transform, which a scene copy has the same as
        // the prefab.
        ShopSaver.AddRenderers(xmlDoc, element, instance);
        ShopSaver.AddTransformation(xmlDoc, element, instance.transform);
        parent.AppendChild(element);
        // DestroyImmediate removes the temporary instance at once, so it does not stay in the open
        // scene.
        UnityEngine.Object.DestroyImmediate(instance);
    }

    /// <summary>
    /// Lists each renderer on the object and on its children with its runtime type name and, when a
    /// mesh is found, the mesh's asset path. GetComponentsInChildren without arguments skips
    /// inactive children.
    /// </summary>
    private static void AddRenderers(XmlDocument xmlDoc, XmlElement parent, GameObject prefab)
    {
        Renderer[] renderers = prefab.GetComponentsInChildren<Renderer>();
        if (renderers.Length > 0)
        {
            XmlElement renderersElement = xmlDoc.CreateElement("Renderers");
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer renderer = renderers[i];
                XmlElement element = xmlDoc.CreateElement("Renderer");
                element.SetAttribute("Type", renderer.GetType().ToString());
                Mesh sharedMesh = null;
                // A MeshRenderer keeps its mesh on a MeshFilter of the same object, while a
                // skinned renderer holds its mesh itself. Other renderer types get an element with
                // only the Type attribute.
                if (renderer is MeshRenderer)
                {
                    MeshFilter filter = renderer.gameObject.GetComponent<MeshFilter>();
                    if (filter != null)
                    {
                        sharedMesh = filter.sharedMesh;
                    }
                }
                else if (renderer is SkinnedMeshRenderer)
                {
                    sharedMesh = (renderer as SkinnedMeshRenderer).sharedMesh;
                }
                // Uses Unity's object truth test, which is false for a null mesh and also for a
                // destroyed one.
                if (sharedMesh)
                {
                    ShopSaver.AddChild<string>(xmlDoc, element, "Vector", GetAssetPath(sharedMesh));
                }
                renderersElement.AppendChild(element);
            }
            parent.AppendChild(renderersElement);
        }
    }

    /// <summary>
    /// Writes the material's shader name. For three shader names it also writes the asset paths of
    /// two textures, which are read by the material property names shown.
    /// </summary>
    private static void AddShader(XmlDocument xmlDoc, XmlElement parent, Material material)
    {
        XmlElement element = xmlDoc.CreateElement("shader");
        Shader shader = material.shader;
        element.SetAttribute("Name", shader.name);
        string name = shader.name;
        if (name == "Swiatlo Akwarium no ZBuffer" || name == "Swiatlo Akwarium AlphaTest" || name == "Swiatlo Akwarium")
        {
            ShopSaver.AddChild<string>(xmlDoc, element, "LightAlphaTexture", GetAssetPath(material.GetTexture("_AlfaTex")));
            ShopSaver.AddChild<string>(xmlDoc, element, "LightTexture", GetAssetPath(material.GetTexture("_Swiatlo")));
        }
        parent.AppendChild(element);
    }

    /// <summary>
    /// Returns null and writes nothing when there is no MeshFilter, and AddComponent then adds no
    /// Hash. Every value below reads sharedMaterial, the renderer's first material.
    /// </summary>
    private static XmlElement AddMeshRenderer(XmlDocument xmlDoc, XmlElement parent, MeshRenderer renderer)
    {
        MeshFilter filter = renderer.gameObject.GetComponent<MeshFilter>();
        if (filter != null)
        {
            Mesh sharedMesh = filter.sharedMesh;
            XmlElement element = xmlDoc.CreateElement("MeshRenderer");
            // The shader element is the first child, ahead of the mesh path and the material
            // values.
            ShopSaver.AddShader(xmlDoc, element, renderer.sharedMaterial);
            ShopSaver.AddChild<string>(xmlDoc, element, "vector", GetAssetPath(sharedMesh));
            ShopSaver.AddChild<string>(xmlDoc, element, "materialName", renderer.sharedMaterial.name);
            ShopSaver.AddChild<string>(xmlDoc, element, "texture", GetAssetPath(renderer.sharedMaterial.mainTexture));
            ShopSaver.AddChild<Vector2>(xmlDoc, element, "MainTextureOffset", renderer.sharedMaterial.mainTextureOffset);
            ShopSaver.AddChild<Vector2>(xmlDoc, element, "MainTextureScale", renderer.sharedMaterial.mainTextureScale);
            parent.AppendChild(element);
            return element;
        }
        return null;
    }

    /// <summary>
    /// Like AddMeshRenderer but with no shader element, since the skinned renderer holds its mesh
    /// itself.
    /// </summary>
    private static XmlElement AddSkinnedMeshRenderer(XmlDocument xmlDoc, XmlElement parent, SkinnedMeshRenderer renderer)
    {
        Mesh sharedMesh = renderer.sharedMesh;
        XmlElement element = xmlDoc.CreateElement("SkinnedMeshRenderer");
        ShopSaver.AddChild<string>(xmlDoc, element, "vector", GetAssetPath(sharedMesh));
        ShopSaver.AddChild<string>(xmlDoc, element, "materialName", renderer.sharedMaterial.name);
        ShopSaver.AddChild<string>(xmlDoc, element, "texture", GetAssetPath(renderer.sharedMaterial.mainTexture));
        ShopSaver.AddChild<Vector2>(xmlDoc, element, "MainTextureOffset", renderer.sharedMaterial.mainTextureOffset);
        ShopSaver.AddChild<Vector2>(xmlDoc, element, "MainTextureScale", renderer.sharedMaterial.mainTextureScale);
        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// Writes the animator's settings, with the colour gradient as five separate Color elements
    /// numbered 0 to 4.
    /// </summary>
    private static XmlElement AddParticleAnimator(XmlDocument xmlDoc, XmlElement parent, ParticleAnimator animator)
    {
        XmlElement element = xmlDoc.CreateElement("ParticleAnimator");
        ShopSaver.AddChild<bool>(xmlDoc, element, "DoesAnimateColor", animator.doesAnimateColor);
        ShopSaver.AddChild<Color>(xmlDoc, element, "ColorAnimation0", animator.colorAnimation[0]);
        ShopSaver.AddChild<Color>(xmlDoc, element, "ColorAnimation1", animator.colorAnimation[1]);
        ShopSaver.AddChild<Color>(xmlDoc, element, "ColorAnimation2", animator.colorAnimation[2]);
        ShopSaver.AddChild<Color>(xmlDoc, element, "ColorAnimation3", animator.colorAnimation[3]);
        ShopSaver.AddChild<Color>(xmlDoc, element, "ColorAnimation4", animator.colorAnimation[4]);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "WorldRotationAxis", animator.worldRotationAxis);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "LocalRotationAxis", animator.localRotationAxis);
        ShopSaver.AddChild<float>(xmlDoc, element, "SizeGrow", animator.sizeGrow);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "RndForce", animator.rndForce);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "Force", animator.force);
        ShopSaver.AddChild<float>(xmlDoc, element, "Damping", animator.damping);
        ShopSaver.AddChild<bool>(xmlDoc, element, "Autodestruct", animator.autodestruct);
        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// Writes a Name/Type/ID triple, where Type is the type's short name and ID is the current root
    /// name, an underscore and id; root "Fish" with id "3" gives "Fish_3".
    /// </summary>
    private static void AddAlias(XmlDocument xmlDoc, XmlElement parent, string name, System.Type t, string id)
    {
        XmlElement element = xmlDoc.CreateElement("Alias");
        ShopSaver.AddChild<string>(xmlDoc, element, "Name", name);
        ShopSaver.AddChild<string>(xmlDoc, element, "Type", t.Name);
        ShopSaver.AddChild<string>(xmlDoc, element, "ID", currentRootObjectName + "_" + id);
        parent.AppendChild(element);
    }

    /// <summary>
    /// Writes the emitter's settings and the asset path of the particle texture, which comes from a
    /// ParticleRenderer on the same object and assumes one is there. The three ellipsoid values are
    /// added only when an EllipsoidParticle is also present.
    /// </summary>
    private static XmlElement AddParticleEmitter(XmlDocument xmlDoc, XmlElement parent, ParticleEmitter emitter)
    {
        XmlElement element = xmlDoc.CreateElement("ParticleEmitter");
        ShopSaver.AddChild<bool>(xmlDoc, element, "emit", emitter.emit);
        ShopSaver.AddChild<float>(xmlDoc, element, "emitterVelocityScale", emitter.emitterVelocityScale);
        ShopSaver.AddChild<bool>(xmlDoc, element, "enabled", emitter.enabled);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "localVelocity", emitter.localVelocity);
        ShopSaver.AddChild<float>(xmlDoc, element, "maxEmission", emitter.maxEmission);
        ShopSaver.AddChild<float>(xmlDoc, element, "maxEnergy", emitter.maxEnergy);
        ShopSaver.AddChild<float>(xmlDoc, element, "maxSize", emitter.maxSize);
        ShopSaver.AddChild<float>(xmlDoc, element, "minEmission", emitter.minEmission);
        ShopSaver.AddChild<float>(xmlDoc, element, "minEnergy", emitter.minEnergy);
        ShopSaver.AddChild<float>(xmlDoc, element, "minSize", emitter.minSize);
        ShopSaver.AddChild<int>(xmlDoc, element, "particleCount", emitter.particleCount);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "rndVelocity", emitter.rndVelocity);
        ShopSaver.AddChild<bool>(xmlDoc, element, "useWorldSpace", emitter.useWorldSpace);
        
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "worldVelocity", emitter.worldVelocity);

        ParticleRenderer renderer = emitter.GetComponent<ParticleRenderer>();
        string texname = GetAssetPath(renderer.sharedMaterial.mainTexture);
        ShopSaver.AddChild<string>(xmlDoc, element, "Texture", texname);

        EllipsoidParticle particle = emitter.gameObject.GetComponent<EllipsoidParticle>();
        if(particle != null)
        {
            ShopSaver.AddChild<Vector3>(xmlDoc, element, "Ellipsoid", particle.ellipsoid);
            ShopSaver.AddChild<bool>(xmlDoc, element, "OneShot", particle.oneShot);
            ShopSaver.AddChild<string>(xmlDoc, element, "DrawingMethod", particle.drawingMethod.ToString());
        }

        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// Writes the camera's settings and matrices. Several values go out under two names, far and
    /// farClipPlane, fov and fieldOfView, near and nearClipPlane, each pair carrying the same
    /// value.
    /// </summary>
    private static XmlElement AddCamera(XmlDocument xmlDoc, XmlElement parent, Camera camera)
    {
        XmlElement element = xmlDoc.CreateElement("Camera");

        AddChild<string>(xmlDoc, element, "tag", camera.gameObject.tag);
        
        AddChild<float>(xmlDoc, element, "aspect", camera.aspect);
        AddChild<Color>(xmlDoc, element, "backgroundColor", camera.backgroundColor);
        // A Matrix4x4 is not one of AddChild's split types, so it is stored as a single element
        // with the matrix's ToString text.
        AddChild<Matrix4x4>(xmlDoc, element, "cameraToWorldMatrix", camera.cameraToWorldMatrix);
        AddChild<CameraClearFlags>(xmlDoc, element, "clearFlags", camera.clearFlags);
        AddChild<int>(xmlDoc, element, "cullingMask", camera.cullingMask);
        AddChild<float>(xmlDoc, element, "depth", camera.depth);
        AddChild<DepthTextureMode>(xmlDoc, element, "depthTextureMode", camera.depthTextureMode);
        AddChild<float>(xmlDoc, element, "far", camera.farClipPlane);
        AddChild<float>(xmlDoc, element, "farClipPlane", camera.farClipPlane);
        AddChild<float>(xmlDoc, element, "fieldOfView", camera.fieldOfView);
        AddChild<float>(xmlDoc, element, "fov", camera.fieldOfView);
        AddChild<bool>(xmlDoc, element, "isOrthoGraphic", camera.isOrthoGraphic);
        AddChild<string>(xmlDoc, element, "layerCullDistances", string.Join(" ", camera.layerCullDistances));
        AddChild<float>(xmlDoc, element, "near", camera.nearClipPlane);
        AddChild<float>(xmlDoc, element, "nearClipPlane", camera.nearClipPlane);
        AddChild<bool>(xmlDoc, element, "orthographic", camera.orthographic);
        AddChild<float>(xmlDoc, element, "orthographicSize", camera.orthographicSize);
        AddChild<float>(xmlDoc, element, "pixelHeight", camera.pixelHeight);
        AddChild<Rect>(xmlDoc, element, "pixelRect", camera.pixelRect);
        AddChild<float>(xmlDoc, element, "pixelWidth", camera.pixelWidth);
        AddChild<Matrix4x4>(xmlDoc, element, "projectionMatrix", camera.projectionMatrix);
        AddChild<Rect>(xmlDoc, element, "rect", camera.rect);
        // A camera with no target texture writes an empty element here, since AddChild turns null
        // into empty text.
        AddChild<RenderTexture>(xmlDoc, element, "targetTexture", camera.targetTexture);
        AddChild<Vector3>(xmlDoc, element, "velocity", camera.velocity);
        AddChild<Matrix4x4>(xmlDoc, element, "worldToCameraMatrix", camera.worldToCameraMatrix);

        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// Picks a writer by the component's short type name, so only exact name matches are handled. A
    /// subclass with another name goes to the default branch, and a non-MonoBehaviour type there
    /// writes nothing.
    /// </summary>
    private static void AddComponent(XmlDocument xmlDoc, XmlElement parent, Component component)
    {
        if (component == null)
        {
            // A null entry, such as a script whose class is missing, is logged and skipped.
            Debug.LogWarning("Nie ma komponentu!");
        }
        else
        {
            XmlElement element = null;
            string name = component.GetType().Name;
            switch (name)
            {
                case "Transform":
                    element = ShopSaver.AddTransformation(xmlDoc, parent, component as Transform);
                    break;

                case "SphereCollider":
                    element = ShopSaver.AddSphereCollider(xmlDoc, parent, component as SphereCollider);
                    break;

                case "BoxCollider":
                    element = ShopSaver.AddBoxCollider(xmlDoc, parent, component as BoxCollider);
                    break;

                case "CapsuleCollider":
                    element = ShopSaver.AddCapsuleCollider(xmlDoc, parent, component as CapsuleCollider);
                    break;

                case "MeshRenderer":
                    element = ShopSaver.AddMeshRenderer(xmlDoc, parent, component as MeshRenderer);
                    break;

                case "SkinnedMeshRenderer":
                    element = ShopSaver.AddSkinnedMeshRenderer(xmlDoc, parent, component as SkinnedMeshRenderer);
                    break;

                case "ParticleEmitter":
                    element = ShopSaver.AddParticleEmitter(xmlDoc, parent, component as ParticleEmitter);
                    break;

                case "Camera":
                    element = ShopSaver.AddCamera(xmlDoc, parent, component as Camera);
                    break;

                case "ParticleAnimator":
                    element = ShopSaver.AddParticleAnimator(xmlDoc, parent, component as ParticleAnimator);
                    break;

                default:
                    // Any other script is written by reflecting over its public fields.
                    if (component is MonoBehaviour)
                    {
                        element = ShopSaver.AddMonoBehaviour(xmlDoc, parent, component as MonoBehaviour);
                    }
                    break;
            }

            // The Hash attribute goes on the element the writer already appended, in the same hex
            // format that MonoBehaviour fields use when they point to a component.
            if (element != null)
            {
                element.SetAttribute("Hash", component.GetHashCode().ToString("X"));
            }
        }
    }

    /// <summary>
    /// Writes one child element per public field, named after the field. Vector3, Vector2 and Color
    /// fields are split into parts, and GameObject fields store only the target's hash. Component
    /// fields store the referenced component's hash, and anything else stores its ToString text.
    /// </summary>
    private static XmlElement AddMonoBehaviour(XmlDocument xmlDoc, XmlElement parent, MonoBehaviour mono)
    {
        System.Type type = mono.GetType();
        XmlElement element = xmlDoc.CreateElement("MonoBehaviour");
        element.SetAttribute("Name", type.Name);
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo info in fields)
        {
            if (info.IsPublic)
            {
                // Types are matched by short name only, so a Vector3 from any namespace takes the
                // Vector3 path.
                string name = info.FieldType.Name;
                if (name != null)
                {
                    // The nested branches below work as a chain: Vector3, Vector2, Color and
                    // GameObject fields are written and the loop moves to the next field, while
                    // every other type falls through to the generic element after them.
                    if (name != "Vector3")
                    {
                        if (name == "Vector2")
                        {
                            ShopSaver.AddChild<Vector2>(xmlDoc, element, info.Name, (Vector2)info.GetValue(mono));
                            continue;
                        }
                        if (name == "Color")
                        {
                            ShopSaver.AddChild<Color>(xmlDoc, element, info.Name, (Color)info.GetValue(mono));
                            continue;
                        }
                        if (name == "GameObject")
                        {
                            GameObject go = info.GetValue(mono) as GameObject;
                            XmlElement ele_go = xmlDoc.CreateElement(info.Name);
                            ele_go.SetAttribute("Type", "GameObject");
                            // An unassigned field gets hash 0, as component fields do.
                            ShopSaver.AddChild<string>(xmlDoc, ele_go, "Hash", string.Format("{0:X}", (go != null) ? go.GetHashCode() : 0));
                            element.AppendChild(ele_go);
                            continue;
                        }
                    }
                    else
                    {
                        ShopSaver.AddChild<Vector3>(xmlDoc, element, info.Name, (Vector3)info.GetValue(mono));
                        continue;
                    }

                    XmlElement elem = xmlDoc.CreateElement(info.Name);
                    elem.SetAttribute("Type", info.FieldType.Name);
                    // A null reference makes GetHashCode throw, which is caught and recorded as
                    // "0", the same value as an unassigned GameObject field.
                    if (info.FieldType.IsSubclassOf(typeof(Component)))
                    {
                        try
                        {
                            Component component = info.GetValue(mono) as Component;
                            elem.InnerText = component.GetHashCode().ToString("X");
                        }
                        catch (Exception)
                        {
                            elem.InnerText = "0";
                        }
                    }
                    else
                    {
                        try
                        {
                            // A null value makes ToString throw; the error is logged and the field
                            // is recorded as "undefined".
                            elem.InnerText = info.GetValue(mono).ToString();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("Shop Saver -> AddMonoBehaviour -> " + e.Message);
                            elem.InnerText = "undefined";
                        }
                    }
                    element.AppendChild(elem);
                }
            }
        }
        
        parent.AppendChild(element);
        return element;
    }

    private static void AddCustomComponent(XmlDocument xmlDoc, XmlElement parent, Component component)
    {
    }

    /// <summary>
    /// Writes local position, rotation quaternion and scale, then world position and rotation, and
    /// rotations again as Euler angles in degrees. The quaternion parts are raw x/y/z/w, so
    /// identity gives qX=qY=qZ=0 and qW=1.
    /// </summary>
    private static XmlElement AddTransformation(XmlDocument xmlDoc, XmlElement parent, Transform transform)
    {
        XmlElement element = xmlDoc.CreateElement("Transform");
        // The element is attached before it is filled. The second AppendChild at the end moves it
        // to the end, and it is already the parent's last child, so the order stays the same.
        parent.AppendChild(element);
        ShopSaver.AddChild<float>(xmlDoc, element, "pX", transform.localPosition.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "pY", transform.localPosition.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "pZ", transform.localPosition.z);
        ShopSaver.AddChild<float>(xmlDoc, element, "qX", transform.localRotation.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "qY", transform.localRotation.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "qZ", transform.localRotation.z);
        ShopSaver.AddChild<float>(xmlDoc, element, "qW", transform.localRotation.w);
        ShopSaver.AddChild<float>(xmlDoc, element, "sX", transform.localScale.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "sY", transform.localScale.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "sZ", transform.localScale.z);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_pX", transform.position.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_pY", transform.position.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_pZ", transform.position.z);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_qX", transform.rotation.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_qY", transform.rotation.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_qZ", transform.rotation.z);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_qW", transform.rotation.w);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_eulerX", transform.rotation.eulerAngles.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_eulerY", transform.rotation.eulerAngles.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "global_eulerZ", transform.rotation.eulerAngles.z);
        ShopSaver.AddChild<float>(xmlDoc, element, "eulerX", transform.localRotation.eulerAngles.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "eulerY", transform.localRotation.eulerAngles.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "eulerZ", transform.localRotation.eulerAngles.z);
        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// Vector3, Vector2 and Color are split into child elements with a Type attribute. Everything
    /// else becomes one element with ToString() text, empty for a null value such as a camera
    /// without a targetTexture.
    /// </summary>
    private static void AddChild<T>(XmlDocument xmlDoc, XmlElement parent, string name, T value)
    {
        // For a T such as float, the is-tests are false and the value falls to the plain-text
        // branch below. A Vector3 (1,2,3) becomes <name Type="Vector3"> holding X 1, Y 2 and Z 3.
        if (value is Vector3)
        {
            // Boxing through a nullable cast unwraps the generic value without a direct cast from
            // T.
            Vector3 vector = (value as Vector3?).Value;
            XmlElement element = xmlDoc.CreateElement(name);
            element.SetAttribute("Type", "Vector3");
            ShopSaver.AddChild<float>(xmlDoc, element, "X", vector.x);
            ShopSaver.AddChild<float>(xmlDoc, element, "Y", vector.y);
            ShopSaver.AddChild<float>(xmlDoc, element, "Z", vector.z);
            parent.AppendChild(element);
        }
        else if (value is Vector2)
        {
            Vector2 vector2 = (value as Vector2?).Value;
            XmlElement element = xmlDoc.CreateElement(name);
            element.SetAttribute("Type", "Vector2");
            ShopSaver.AddChild<float>(xmlDoc, element, "X", vector2.x);
            ShopSaver.AddChild<float>(xmlDoc, element, "Y", vector2.y);
            parent.AppendChild(element);
        }
        else if (value is Color)
        {
            Color color = (value as Color?).Value;
            XmlElement element = xmlDoc.CreateElement(name);
            element.SetAttribute("Type", "Color");
            ShopSaver.AddChild<float>(xmlDoc, element, "R", color.r);
            ShopSaver.AddChild<float>(xmlDoc, element, "G", color.g);
            ShopSaver.AddChild<float>(xmlDoc, element, "B", color.b);
            ShopSaver.AddChild<float>(xmlDoc, element, "A", color.a);
            parent.AppendChild(element);
        }
        else
        {
            XmlElement element = xmlDoc.CreateElement(name);
            // Text comes from ToString, so enums give their member names and bools give True or
            // False.
            element.InnerText = (value != null) ? value.ToString() : string.Empty;
            parent.AppendChild(element);
        }
    }

    /// <summary>
    /// Unlike the box and capsule writers, the centre is written as three loose X/Y/Z floats, not
    /// as one Vector3 element, and the radius element is spelled Radious.
    /// </summary>
    private static XmlElement AddSphereCollider(XmlDocument xmlDoc, XmlElement parent, SphereCollider sphere)
    {
        XmlElement element = xmlDoc.CreateElement("SphereCollider");
        ShopSaver.AddChild<float>(xmlDoc, element, "Radious", sphere.radius);
        ShopSaver.AddChild<float>(xmlDoc, element, "X", sphere.center.x);
        ShopSaver.AddChild<float>(xmlDoc, element, "Y", sphere.center.y);
        ShopSaver.AddChild<float>(xmlDoc, element, "Z", sphere.center.z);
        ShopSaver.AddChild<bool>(xmlDoc, element, "IsTrigger", sphere.isTrigger);
        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// Size and centre are split by AddChild into X/Y/Z child elements.
    /// </summary>
    private static XmlElement AddBoxCollider(XmlDocument xmlDoc, XmlElement parent, BoxCollider box)
    {
        XmlElement element = xmlDoc.CreateElement("BoxCollider");
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "Size", box.size);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "Center", box.center);
        ShopSaver.AddChild<bool>(xmlDoc, element, "IsTrigger", box.isTrigger);
        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// Direction is the raw axis index as Unity stores it, written as an integer.
    /// </summary>
    private static XmlElement AddCapsuleCollider(XmlDocument xmlDoc, XmlElement parent, CapsuleCollider capsule)
    {
        XmlElement element = xmlDoc.CreateElement("CapsuleCollider");
        ShopSaver.AddChild<float>(xmlDoc, element, "Radious", capsule.radius);
        ShopSaver.AddChild<float>(xmlDoc, element, "Height", capsule.height);
        ShopSaver.AddChild<int>(xmlDoc, element, "Direction", capsule.direction);
        ShopSaver.AddChild<Vector3>(xmlDoc, element, "Center", capsule.center);
        ShopSaver.AddChild<bool>(xmlDoc, element, "IsTrigger", capsule.isTrigger);
        parent.AppendChild(element);
        return element;
    }
}
