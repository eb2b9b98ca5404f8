// Helpers the scene builders share: objects, scripts, labels and prefabs, and the blank placeholders that
// stand for every UI reference, clip, font or texture a scene leaves unset (missing art is blank).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Build
{
	static readonly List<GameObject> made = new List<GameObject>();
	static readonly Type[] standIns = { typeof(UILabel), typeof(UISprite), typeof(UISlider), typeof(UIPanel), typeof(TweenAlpha), typeof(UnityEngine.UI.Image) };

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		made.Add(go);
		return go;
	}

	public static GameObject Obj(string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		return go;
	}

	/// <summary>A prefab: kept out of the scene until it is instantiated.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject go = EngineHost.Prefab(name);
		made.Add(go);
		return go;
	}

	public static T Make<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Make<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		UISprite sprite = Make<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>Named children of parent, one for each name.</summary>
	public static GameObject[] Objs(GameObject parent, params string[] names)
	{
		return Array.ConvertAll(names, n => Obj(n, parent));
	}

	public static string[] Names(string prefix, int count)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++) names[i] = prefix + i;
		return names;
	}

	/// <summary>Gives each script of the scene built so far a blank placeholder for every reference it leaves unset,
	/// as Unity's serialisation leaves no array, list or string null.</summary>
	public static void FillPlaceholders()
	{
		for (int i = 0; i < made.Count; i++)
			foreach (MonoBehaviour b in made[i].GetComponentsInChildren<MonoBehaviour>(true))
				if (Array.IndexOf(standIns, b.GetType()) < 0) Fill(b);
		made.Clear();
	}

	static void Fill(MonoBehaviour b)
	{
		for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				object value = f.GetValue(b);
				Type type = f.FieldType;
				if (value is UnityEngine.Object && (UnityEngine.Object)value || value != null && !(value is UnityEngine.Object)) continue;
				if (type == typeof(GameObject)) f.SetValue(b, Obj(f.Name, b.gameObject));
				else if (type == typeof(Transform)) f.SetValue(b, Obj(f.Name, b.gameObject).transform);
				else if (typeof(Component).IsAssignableFrom(type)) f.SetValue(b, Script(type) ?? Obj(f.Name, b.gameObject).AddComponent(type));
				else if (type == typeof(Texture2D)) f.SetValue(b, new Texture2D(16, 16) { name = f.Name });
				else if (typeof(UnityEngine.Object).IsAssignableFrom(type)) f.SetValue(b, Named((UnityEngine.Object)Activator.CreateInstance(type), f.Name));
				else if (type.IsArray) f.SetValue(b, Array.CreateInstance(type.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(type)) f.SetValue(b, Activator.CreateInstance(type));
				else if (type == typeof(string)) f.SetValue(b, "");
				else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)) f.SetValue(b, Activator.CreateInstance(type));
			}
	}

	/// <summary>A script of the scene that a reference to that script type can point at.</summary>
	static Component Script(Type type)
	{
		if (!typeof(MonoBehaviour).IsAssignableFrom(type) || Array.IndexOf(standIns, type) >= 0) return null;
		foreach (GameObject go in made)
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (type.IsInstanceOfType(b)) return b;
		return null;
	}

	static UnityEngine.Object Named(UnityEngine.Object o, string name)
	{
		o.name = name;
		return o;
	}
}
