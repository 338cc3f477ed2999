/*
 * Keeps one WWW request per file name in a static dictionary, so repeated loads of the same name
 * share one download. Callers wait in one of two ways: the coroutine Load overloads yield the
 * request, and the callback Load overloads queue a SignalObject. The static constructor creates a
 * persistent GameObject carrying this component, whose Update polls that queue every frame through
 * CheckDownload. Each queued callback fires once, when its request finishes or its 300-second
 * timeout passes. GetWWW reads a cached request after loading, and Clear unloads the bundles of
 * successful requests and empties the cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


namespace mud.utility
{
	public class ResourceLoader : MonoBehaviour
	{
		/// <summary>
		/// Keyed by the caller's file name, not the URL, so a later load under the same name with
		/// another path reuses the first request.
		/// </summary>
		static Dictionary<string, WWW> resources;
		/// <summary>
		/// Pending callbacks whose args hold the "www", "timeout" and "success" entries set by
		/// RegisterCallBack.
		/// </summary>
		static List<SignalObject> Signals;
		static int Count;

		/// <summary>
		/// Marking the GameObject DontDestroyOnLoad keeps Update, and so callback polling, alive
		/// across scene loads.
		/// </summary>
		static ResourceLoader()
		{
			GameObject go = new GameObject("ResourceLoader");
			go.AddComponent<ResourceLoader>();
			DontDestroyOnLoad(go);

			resources = new Dictionary<string, WWW>();
			Signals = new List<SignalObject>();
		}

		void Update()
		{
			CheckDownload();
		}

		public static void Clear()
		{
			// Only requests that finished without error and produced a bundle are unloaded.
			// Unload(true) also destroys objects already loaded from that bundle.
			foreach(WWW www in resources.Values)
			{
				if(www != null)
					if(string.IsNullOrEmpty(www.error))
						if(www.assetBundle != null)
							www.assetBundle.Unload(true);
			}

			// Emptying the dictionary makes the next Load of any name start a new request.
			resources.Clear();
		}

		public static IEnumerator Load(string filename, string path)
		{
			if(string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(path))
				yield break;

			// A failed request stays cached, so later loads of the same name log the same error
			// again and don't retry.
			if(resources.ContainsKey(filename))
            {
                if(!resources[filename].isDone)
                    yield return resources[filename];

                if(!string.IsNullOrEmpty(resources[filename].error))
                {
					Debuger.Log("load file " + filename + " failed [error : " + resources[filename].error + "]");
                    yield break;
                }
            }
            else
            {
				WWW www = new WWW(path);
				resources.Add(filename, www);

            	yield return www;

            	if(!string.IsNullOrEmpty(www.error))
				{
					Debuger.Log("load file " + filename + " failed [error : " + www.error + "]");
				}
            }
		}

		/// <summary>
		/// This form downloads through Unity's cache with the given version; an uncached name with
		/// version 0 or below starts nothing.
		/// </summary>
		public static IEnumerator Load(string filename, string path, int version)
		{
			if(string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(path))
				yield break;

			if(resources.ContainsKey(filename))
            {
                if(!resources[filename].isDone)
                    yield return resources[filename];

                if(!string.IsNullOrEmpty(resources[filename].error))
                {
					Debuger.Log("load file " + filename + " failed [error : " + resources[filename].error + "]");
                    yield break;
                }
            }
            else if(version > 0)
            {
				WWW www = WWW.LoadFromCacheOrDownload(path, version);
				resources.Add(filename, www);
				
				yield return www;
				
				if(!string.IsNullOrEmpty(www.error))
				{
					Debuger.Log("load file " + filename + " failed [error : " + www.error + "]");
				}
            }
		}

		public static IEnumerator Load(string filename)
		{
			if(string.IsNullOrEmpty(filename))
				yield break;

            if(resources.ContainsKey(filename))
            {
                if(!resources[filename].isDone)
                    yield return resources[filename];

                if(!string.IsNullOrEmpty(resources[filename].error))
                {
					Debuger.Log("load file " + filename + " failed [error : " + resources[filename].error + "]");
                    yield break;
                }
            }
            else
			{
				// The version lookup picks the source. Above 0 means the network path with that
				// version, and 0 means the streaming-assets path. A negative value loads nothing.
				int version = AssetBundlesVersion.GetAssetBundlesVersion(filename);
				if(version > 0)
				{
					WWW www = WWW.LoadFromCacheOrDownload(PathBuilder.NetworkAssetBundles(filename), version);
					resources.Add(filename, www);
					
					yield return www;

					if(!string.IsNullOrEmpty(www.error))
					{
						Debuger.Log("load file " + filename + " failed [error : " + www.error + "]");
						yield break;
					}
				}
				else if(version == 0)
				{
					// Here the cache version is the fixed number 150, not the looked-up 0.
					WWW www = WWW.LoadFromCacheOrDownload(PathBuilder.StreamingAssets(filename), 150);
					Debuger.Log("filename " + filename + " 2 " + Time.realtimeSinceStartup);
					resources.Add(filename, www);

					yield return www;

					if(!string.IsNullOrEmpty(www.error))
					{
						Debuger.Log("load file " + filename + " failed [error : " + www.error + "]");
						yield break;
					}
				}
            }
		}

		/// <summary>
		/// Returns null for an empty or unknown name; a returned request may still be in progress.
		/// </summary>
		public static WWW GetWWW(string filename)
        {
            if(string.IsNullOrEmpty(filename))
                return null;

            if(resources.ContainsKey(filename))
            {
                return resources[filename];
            }
            else 
                return null;
		}

		public static void Load(string filename, string path, SIGNAL signal, Hashtable args)
		{
			// "success" is reset to false first, so a reused Hashtable never hands a stale true to
			// the callback. Bad input calls the signal at once with false.
			if(args.Contains("success"))
				args["success"] = false;
			else
				args.Add("success", false);

			if(string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(path))
			{
				signal(args);
				return;
			}

			WWW www = null;
			
			if(resources.ContainsKey(filename))
			{
				www = resources[filename];
			}
			else
			{
				www = new WWW(path);
				resources.Add(filename, www);
			}

			// Even when the cached request is already done, the signal runs from a later Update,
			// not from this call.
			if(www != null)
			{
				RegisterCallBack(www, signal, args);
			}
		}

		public static void Load(string filename, string path, int version, SIGNAL signal, Hashtable args)
		{
			if(args.Contains("success"))
				args["success"] = false;
			else
				args.Add("success", false);

			if(string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(path))
			{
				signal(args);
				return;
			}
			
			WWW www = null;
			
			if(resources.ContainsKey(filename))
			{
				www = resources[filename];
			}
			else if(version > 0)
            {
				www = WWW.LoadFromCacheOrDownload(path, version);
				resources.Add(filename, www);
            }

			if(www != null)
			{
				RegisterCallBack(www, signal, args);
			}
		}

		public static void Load(string filename, SIGNAL signal, Hashtable args)
		{
			if(args.Contains("success"))
				args["success"] = false;
			else
				args.Add("success", false);

			if(string.IsNullOrEmpty(filename))
			{
				signal(args);
				return;
			}

			WWW www = null;
			
			if(resources.ContainsKey(filename))
			{
				www = resources[filename];
			}
			else
			{
				int version = AssetBundlesVersion.GetAssetBundlesVersion(filename);
				if(version > 0)
				{
					www = WWW.LoadFromCacheOrDownload(PathBuilder.NetworkAssetBundles(filename), version);
					resources.Add(filename, www);
				}
				else if(version == 0)
				{
					// Unlike the coroutine form, version 0 here uses a plain WWW without the
					// cache.
					www = new WWW(PathBuilder.StreamingAssets(filename));
					resources.Add(filename, www);
				}
				else
				{
					www = null;
				}
			}

			if(www != null)
			{
				RegisterCallBack(www, signal, args);
			}
		}

		static void RegisterCallBack(WWW www, SIGNAL signal, Hashtable args)
		{
			// The deadline is 300 seconds of real time from now. For example, registering at 12.0
			// stores 312.0.
			if(!args.Contains("timeout"))
				args.Add("timeout", Time.realtimeSinceStartup + 300);
			else
				args["timeout"] = Time.realtimeSinceStartup + 300;

			if(!args.Contains("success"))
				args.Add("success", false);
			else
				args["success"] = false;

			if(!args.Contains("www"))
				args.Add("www", www);
			else
				args["www"] = www;

			SignalObject so = new SignalObject();
			// The args Hashtable is stored by reference, so the callback receives the same object
			// the caller passed in.
			so.signal += signal;
			so.args = args;
			Signals.Add(so);
		}

		static void CheckDownload()
		{
			// Walks backwards so RemoveAt doesn't skip the entry that moves into the freed slot.
			Count = Signals.Count;
			
			for(int i = Count - 1; i > -1; --i)
			{
				if(Signals[i].signal != null && Signals[i].args != null)
				{
					// isDone is tested before the timeout, so a request that finished is reported
					// as a success even if its deadline has passed. "success" true only means
					// finished, not error-free, so callbacks must check the request's error
					// themselves.
					if(((WWW)Signals[i].args["www"]).isDone)
					{
						Signals[i].args["success"] = true;
						Signals[i].signal(Signals[i].args);
						Signals.RemoveAt(i);
					}
					else if((float)Signals[i].args["timeout"] < Time.realtimeSinceStartup)
					{
						// A timed-out entry is dropped, but its request stays in the resources
						// dictionary.
						Signals[i].args["success"] = false;
						Signals[i].signal(Signals[i].args);
						Signals.RemoveAt(i);
					}
				}
			}
		}
	}
}
