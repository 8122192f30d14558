/*
 * Runs in the editor as well as in play mode to rebuild a level-select list. Ticking BUILD
 * triggers, on the next OnGUI, removal of all children, creation of one button per floor from the
 * top floor down, and a UIGrid reposition. Start only warns when the child count differs from the
 * floor count.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GenerateBuilding : MonoBehaviour {
	public GameObject selectLevelButtonPrefab;
	public bool BUILD;
	
	// Use this for initialization
	void Start () {
		if (transform.childCount != Floor.GetFloorCount()) {
			Debug.LogWarning("Level count does not match with floor count! Build is necessary.");
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI() {
		if (BUILD) {
			BUILD = false;
			DestroyBuilding();
			Build();
		}
	}
	
	[ContextMenu("Build")]
	public void Build() {
		UIGrid listGrid = GetComponent<UIGrid>();
		int level = 1;
		
		// With 3 floors the children are named 1.Floor_3, 2.Floor_2 and 3.Floor_1, so the highest
		// floor comes first.
		for (int i = Floor.GetFloorCount(); i > 0; i--) {
			GameObject selectLevelButton = GameObject.Instantiate(selectLevelButtonPrefab) as GameObject;
			selectLevelButton.transform.parent = transform;
			selectLevelButton.name = level.ToString() + ".Floor_" + i.ToString();
			selectLevelButton.GetComponent<LoadLevelButton>().levelNumber = i;
			selectLevelButton.GetComponent<UIDragScrollView>().scrollView = GameObject.FindObjectOfType(typeof(UIScrollView)) as UIScrollView;
			level++;
		}

		if (listGrid != null)
			listGrid.Reposition();
	}
	
	void DestroyBuilding() {
		GameObject[] list = new GameObject[transform.childCount];
		int i = 0;
		foreach(Transform child in transform) {
			list[i++] = child.gameObject;
		}
		for (i = 0; i<list.Length; i++) {
			DestroyImmediate(list[i]);
		}
	}
}
