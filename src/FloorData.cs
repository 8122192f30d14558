/*
 * Builds a floor's block list from a definition made of semicolon-separated groups of
 * comma-separated names, shuffling inside each group but keeping the group order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FloorData
{
	private string type;
    private string definition;

    public FloorData(string type, string definition)
    {
		this.type = type;
        this.definition = definition;
    }

    public string[] GenerateBlocksSequence()
    {				
		List<string> all = new List<string>();

        foreach (string d in definition.Split(';'))
        {
            string[] slices = d.Split(',');

            // Each slot swaps with a random position in its group, so type x with definition
            // "a,b;c" gives x-a, x-b, x-c or x-b, x-a, x-c.
            for (int i=0; i < slices.Length; i++)
            {
                int sw = UnityEngine.Random.Range(0, slices.Length);
                string store = slices[i];

                slices[i] = slices[sw];
                slices[sw] = store;                
            }
            
            for (int i = 0; i < slices.Length; i++)
            {
                all.Add(type + "-" + slices[i]);
            }
        }

        return all.ToArray();
    }
}
