/*
 * Keeps buttons in a static list and, on a frame whose cursor state is Up, sends the method of the
 * one whose renderer bounds the cursor ray hits nearest to its target. Entries are added one by
 * one and removed by object, every entry for that object at once; destroyed, inactive or
 * renderer-less objects are passed over.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Buttons: on each release, the nearest registered active object that the cursor's ray hits (by
/// its renderer's bounds) sends its method to its target.
/// </summary>
public class InteractionUtils : MonoBehaviour
{
	public static InteractionUtils instance;
	
	private class Interaction
	{
		public GameObject obj;
		public string method;
		public GameObject target;
		public Camera cam;
	}
	
	private static List<Interaction> interactions = new List<Interaction>();
	
	private void Awake()
	{
		if (instance)
		{
			print("Only one instance of the InteractionUtils script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	
	public static void addObject(GameObject obj, string method, GameObject target, Camera cam)
	{
		interactions.Add(new Interaction { obj = obj, method = method, target = target, cam = cam });
	}
	
	public static void removeObject(GameObject obj)
	{
		interactions.RemoveAll(i => ReferenceEquals(i.obj, obj));
	}
	
	private void Update()
	{
		if (CursorUtils.hitState() != CursorUtils.HitState.Up)
		{
			return;
		}
		
		Interaction hit = null;
		float nearest = float.MaxValue;
		foreach (Interaction i in interactions)
		{
			float distance;
			// Each entry is tested with a ray from its own camera, and strictly-less comparison
			// keeps the earlier entry on a tie.
			if (i.obj && i.obj.activeInHierarchy && i.obj.renderer != null
				&& i.obj.renderer.bounds.IntersectRay(CursorUtils.ray(i.cam), out distance) && distance < nearest)
			{
				hit = i;
				nearest = distance;
			}
		}
		
		if (hit != null)
		{
			hit.target.SendMessage(hit.method);
		}
	}
}
