/*
 * Labels the current floor, or the following one when next is set, counted from the top: of 10
 * floors, floor 1 shows 10th Floor, and floor 10 with next shows Exit.
 */
using UnityEngine;

public class FloorIndicator : MonoBehaviour {
	
	string[] ordinals = {"st","nd","rd","th"};
	
	public bool next;
	
	// Use this for initialization
	void Start () {
	
		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		
		int label_number = Score.GetFloor();
		
		if(next) label_number++;
		
		label_number = Floor.GetFloorCount() - label_number + 1;
		
		if(label_number > 0)
		{
			textMesh.text = label_number.ToString() + ordinals[Mathf.Min(ordinals.Length - 1, label_number - 1)] + " Floor";
		}
		else
		{
			textMesh.text = "Exit";
		}
		
		textMesh.Commit ();
	
	}
}
