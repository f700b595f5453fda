/*
 * Serializable theme entry: name, price, sprite, texture and particle colour.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ThemeList
{
	public string _name;
	public int price;
	public Sprite themeSprite;
	public Texture themeTexture;
	public Color colorForParticle;
	
}
