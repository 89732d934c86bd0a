/*
 * Lazily created singleton with two jobs. It loads images from URLs into a SpriteRenderer or Image
 * inside coroutines. It also loads named assets from asset bundle files under persistentDataPath.
 * Each opened bundle is cached by its relative path, so later calls for the same path skip reading
 * the file again.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourcesLoadingManager
{
	private static ResourcesLoadingManager instance;

	private static readonly object thisLock = new object();
	private static int localMode = -1;

	/// <summary>
	/// Keyed by the relative path argument; cached bundles stay loaded for the life of the
	/// singleton.
	/// </summary>
	private Dictionary<string,AssetBundle> AssetBundleDic=new Dictionary<string, AssetBundle> ();

	private ResourcesLoadingManager () { }

	public static ResourcesLoadingManager Instance ()
	{
		// Double-checked locking: the lock is taken only while no instance exists, and the check
		// repeats inside it.
		if (instance == null) {
			lock (thisLock) {
				if (instance == null) {
					instance = new ResourcesLoadingManager ();
				}
			}
		}

		return instance;
	}

	public IEnumerator LoadImageFromURL (SpriteRenderer spriteRenderer, string url)
	{
		WWW www = new WWW (url);
		yield return www;
		Texture2D texture = www.texture;
		// The sprite covers the whole texture with its pivot at the bottom-left corner.
		Sprite tempSp = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0, 0));
		spriteRenderer.sprite = tempSp;
	}

	public IEnumerator LoadImageFromURL (Image image, string url)
	{
		WWW www = new WWW (url);
		yield return www;
		Texture2D texture = www.texture;
		Sprite tempSp = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0, 0));
		image.sprite = tempSp;
	}

	public T LoadingDynaGameObject<T> (string Path,string Name) where T:UnityEngine.Object
	{
		var NewPath = Application.persistentDataPath + "/" + Path;
        AssetBundle pigAssetBundle;

        if (AssetBundleDic.ContainsKey(Path))
        {
            pigAssetBundle = AssetBundleDic[Path];
        }
        else
        {
            pigAssetBundle = AssetBundle.LoadFromFile(NewPath);
            // Nothing is cached on failure, so a later call tries the file again.
            if (pigAssetBundle == null)
                return null;
            AssetBundleDic[Path] = pigAssetBundle;
        }

		var Lastl= pigAssetBundle.LoadAsset<T>(Name);
		return Lastl;
	}
}
