using UnityEngine;
using System.Collections;

public class GPULoader : MonoBehaviour
{
	//events
	public static System.Action donePreloadingEvent;	
	
	//instance
	public static GPULoader instance;
	
	//arrays of GOs to be rendered
	public GameObject[] preloadArray;
	
	//secondary camera. Just render something to upload it's material / textures to GPU
	public Camera gpuCam;
	/// <summary>
	/// This 32x32 target exists only to make renders happen; its pixels are never read.
	/// </summary>
	private RenderTexture rt;
	
	//=== funcs ===
	
	private void Awake()
	{
		// A second loader still runs its own preload but fires the event through the first
		// instance.
		rt = new RenderTexture(32, 32, 16);
		if (instance) return;
		instance = this;
	}
	
	public IEnumerator preloadGPU()
	{
		if(preloadArray == null || preloadArray.Length <= 0)
		{
			instance.firePreloadingEvent();
			yield return true;
			yield break;
		}
		
		rt.Create();
		gpuCam.targetTexture = rt;
		
		bool oldState = true;
		foreach(GameObject go in preloadArray)
		{		
			oldState = go.activeSelf;
			// An inactive object is not rendered, so it is turned on for one render and then put
			// back as it was.
			go.SetActive(true);			
			
			//camera setup
			gpuCam.transform.position = go.transform.position + go.transform.forward*-20;
			gpuCam.transform.LookAt(go.transform);
		
			//force a render so that GO's textures and meshes are uploaded to the GPU once
			gpuCam.Render();
			
			go.SetActive(oldState);
			
			rt.DiscardContents();
			
			// One object is handled per frame to spread the upload cost.
			yield return new WaitForEndOfFrame();
		}
		
		//finish the script
		RenderTexture.active = rt;
		gpuCam.targetTexture = null;
		RenderTexture.active = null;
		rt.DiscardContents();
		rt.Release();
		
		// The array is cleared and the object destroyed, so preloading runs once only.
		preloadArray = null;
		instance.firePreloadingEvent();
		
		Destroy(gameObject);
	}
	
	public void preloadGPULightweight()
	{
		
		if(preloadArray == null || preloadArray.Length <= 0)
		{
			instance.firePreloadingEvent();
			return;
		}
		
		int testTextWidth = 0;
		bool oldState = true;
		foreach(GameObject go in preloadArray)
		{		
			oldState = go.activeSelf;
			go.SetActive(true);
			
			foreach(Transform t in go.transform)
			{
				// This touches each child's main texture but renders nothing.
				if(t.renderer != null && t.renderer.sharedMaterial.mainTexture != null)
					testTextWidth = t.renderer.sharedMaterial.mainTexture.width;
			}
			go.SetActive(oldState);
		}
			
		preloadArray = null;
		instance.firePreloadingEvent();
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Sends an event that the GPU Loader has finished to do it's job
	/// </summary>
	private void firePreloadingEvent()
	{
		if(donePreloadingEvent != null)
		{
			donePreloadingEvent();
		}
	}
}
