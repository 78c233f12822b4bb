// The host's scene table: the developer test scenes, each named after its script.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A model of the stage: a box collider, a renderer and a mesh, on a layer.</summary>
    static GameObject Model(string name, GameObject parent = null, int layer = 0)
    {
        GameObject go = Obj(name, parent);
        go.layer = layer;
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<MeshFilter>().mesh = new Mesh { vertexCount = 1000 };
        return go;
    }

    static void ShowFps()
    {
        ShowFps show = Add<ShowFps>("ShowFps");
        show.showFps = show.showVps = true;
        show.GO = Model("Model");
        show.GO.AddComponent<Animator>();
    }

    static void TestScriptGUI()
    {
        TestScriptGUI gui = Add<TestScriptGUI>("TestScriptGUI");
        GameObject stage = Obj("Stage");
        stage.AddComponent<ColliderTest>();
        stage.AddComponent<RenderTest>();
        Model("Building", stage);
        Model("Enemy", stage, LayerMask.NameToLayer("Enemy"));
        gui.colliderGO = gui.renderGO = stage;
    }

    static void objectInstantiate()
    {
        objectInstantiate spawner = Add<objectInstantiate>("objectInstantiate");
        spawner.obj = EngineLoop.OutsideScene(() => Model("Box"));
        spawner.obj.AddComponent<Rigidbody>();
    }
}
