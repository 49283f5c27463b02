// What a Unity scene file would hold, written as code: objects, GUI elements and blank placeholder art.
using System;
using UnityEngine;

static class Kit
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	// An object at a world position (a model, a node, a camera).
	public static GameObject At(string name, GameObject parent, float x, float y, float z, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
	{
		T c = go.AddComponent<T>();
		setup?.Invoke(c);
		return c;
	}

	// A GUI texture centred at (x, y) of the screen (0..1), in front of those with a lower z.
	public static GUITexture Button(string name, GameObject parent, float x, float y, float z = 0f, float width = 110f, float height = 40f, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.transform.position = new Vector3(x, y, z);
		return Add<GUITexture>(go, t =>
		{
			t.texture = Tex(name);
			t.pixelInset = new Rect(-width / 2f, -height / 2f, width, height);
		});
	}

	// A full-screen picture behind everything else.
	public static GUITexture Background(string name, GameObject parent, float z = -10f, bool active = true)
	{
		return Button(name, parent, 0.5f, 0.5f, z, Screen.width, Screen.height, active);
	}

	public static GUIText Label(string name, GameObject parent, float x, float y, string text = "", float z = 1f, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.transform.position = new Vector3(x, y, z);
		return Add<GUIText>(go, t => t.text = text);
	}

	public static GameObject Camera(string name, GameObject parent, bool main, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		Add<Camera>(go);
		Add<GUILayer>(go);
		if (main) go.tag = "MainCamera";
		return go;
	}

	public static Texture2D Tex(string name) { return new Texture2D(name); }

	public static Texture2D[] Texes(string prefix, int count)
	{
		Texture2D[] t = new Texture2D[count];
		for (int i = 0; i < count; i++) t[i] = Tex(prefix + i);
		return t;
	}

	public static T[] Array<T>(int count, Func<int, T> make)
	{
		T[] a = new T[count];
		for (int i = 0; i < count; i++) a[i] = make(i);
		return a;
	}

	// A prefab: built like a scene object, then kept by Resources under its path, out of the scene.
	public static GameObject Prefab(string path, Action<GameObject> build)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		build(go);
		Resources.Register(path, go);
		return go;
	}

	// A prefab that a scene holds in a public field: out of the scene, never woken, only copied.
	public static GameObject Asset(string name, Action<GameObject> build)
	{
		GameObject go = new GameObject(name);
		build(go);
		Engine.MarkAsset(go);
		return go;
	}

	public static readonly string[] Gods = { "Thor", "Odin", "Fenrir", "Loki", "Anubis", "Jnum", "Horus", "Seth", "Osiris", "Hades", "Poseidon", "Hera", "Zeus" };
}
