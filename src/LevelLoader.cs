/*
 * Builds the level in Awake from Resources prefabs: FloorStart, the current floor's blocks, then
 * FloorEnd. Each block is placed so its Wall renderers start where the previous block's walls
 * ended, and all blocks go under a "Blocks" root. In reverse direction the order is flipped and
 * the root is shifted so FloorStart sits where it would be first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelLoader : MonoBehaviour 
{
	private const string prefabsPath = "Prefabs/LevelBlocks/";

	public event Action LevelLoaded;

	/// <summary>
	/// Largest Wall bounds.max.x placed so far. A value of 0 means nothing has been placed yet, so
	/// the first block stays at the origin.
	/// </summary>
	private float lastPosition = 0.0f;
	
	public	float	firstPlaneSpacing = 4.0f;
	public	float	firstPlaneSpacingVariation = 2.0f;

	private GameObject blocksRoot;

	private GameObject firstBlock;
	private GameObject lastBlock;

	private void Awake() 
	{
		string[] blockNames = Floor.GetFloor(Score.GetFloor());

		blocksRoot = new GameObject("Blocks");


		if(!Score.IsReverseDirection())
		{
			InstantiateBlock("FloorStart");

			for(int i = 0; i < blockNames.Length; ++i)
			{
				InstantiateBlock(blockNames[i]);
			}

			InstantiateBlock("FloorEnd");
		}
		else
		{
			InstantiateBlock("FloorEnd");
			
			for(int i = blockNames.Length - 1; i >= 0 ; --i)
			{
				InstantiateBlock(blockNames[i]);
			}

			InstantiateBlock("FloorStart");

			Vector3 p = blocksRoot.transform.position;

			// Example: FloorEnd at x 0 and FloorStart at x 50 move the root to -50, which puts
			// FloorStart at the origin.
			p.x -= lastBlock.transform.position.x - firstBlock.transform.position.x;

			blocksRoot.transform.position = p;

		}
		
		// Raised inside Awake, so only handlers added before this point receive it.
		if(LevelLoaded != null)
			LevelLoaded();
	}

	private void InstantiateBlock(string block)
	{
		Vector3 p = Vector3.zero;
		
		GameObject g = Instantiate(Resources.Load(prefabsPath + block, typeof(GameObject)), p, Quaternion.identity) as GameObject;
		
		if(firstBlock == null)
		{
			firstBlock = g;
		}

		lastBlock = g;
			
		Renderer[] rs = g.GetComponentsInChildren<Renderer>();
			
		// Remove non-Wall objects
		List<Renderer> newRs = new List<Renderer>();
			
		foreach(Renderer r in rs)
		{
			if(r.gameObject.tag == "Wall")
				newRs.Add(r);
		}
			
		rs = newRs.ToArray();
			
		if(lastPosition != 0.0f)
		{
			// minX starts at 0, so only Wall edges below zero count. Example: lastPosition 12 and
			// walls spanning -2 to 8 give block x 14, with its left wall at 12.
			float minX = 0.0f;
				
			foreach(Renderer r in newRs)
			{
				minX = Mathf.Min(r.bounds.min.x, minX);
			}
				
			Vector3 v = g.transform.position;
				
			v.x = lastPosition + (g.transform.position.x - minX);
			g.transform.position = v;
		}
			
		foreach(Renderer r in newRs)
		{
			// Keeps the farthest right wall edge of all blocks placed so far, not only this one.
			lastPosition = Mathf.Max(r.bounds.max.x, lastPosition);
		}

		g.transform.parent = blocksRoot.transform;
	}
}
