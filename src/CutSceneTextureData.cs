/*
 * One slide: its texture, its display time and an optional audio clip.
 */
using UnityEngine;

[System.Serializable]
public class CutSceneTextureData {
	public Texture cena;
	public float temposCena;
	public AudioClip cenaAudio;
}
