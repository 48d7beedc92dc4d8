/*
 * At start, if both textures have the same size, builds an ARGB32 copy of MainTexture whose alpha
 * per pixel is the grayscale of the matching TextureAlpha pixel. It then writes that copy as a
 * PNG; on a size mismatch it only prints a message. GetPixels needs both textures to be readable.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class TextureAlphaAssign : MonoBehaviour
{
	public string PathForTexture;
	public string TextureName = "Texture";
	
	public Texture2D MainTexture;
	public Texture2D TextureAlpha;
	
	public void Start( )
	{
		// проверить размеры холстов
		if(MainTexture.width == TextureAlpha.width && MainTexture.height == TextureAlpha.height)
		{
			//если они совпадают, то начать записывать
			Texture2D newTexture = new Texture2D(MainTexture.width,MainTexture.height,TextureFormat.ARGB32,false);
			
			Color[] TexturePixels = MainTexture.GetPixels();
			Color[] TextureAlphaPixels = TextureAlpha.GetPixels();
			
			int i = 0;
			
			for(; i< TexturePixels.Length ; i++)
			{
				// Equal sizes mean equal pixel counts, so the same index is valid in both arrays.
				TexturePixels[i] = new Color(TexturePixels[i].r,TexturePixels[i].g,TexturePixels[i].b,TextureAlphaPixels[i].grayscale);
			}
			if(i == TexturePixels.Length)
			{
					newTexture.SetPixels(TexturePixels);
					newTexture.Apply();
					// The path is relative to the folder above Application.dataPath, named
					// PathForTexture + TextureName + ".png".
					File.WriteAllBytes(Application.dataPath + "/../" +PathForTexture + TextureName +".png",newTexture.EncodeToPNG());
			}
			
			
			
			
			
		}
		else
			print("Texture sizes mismatch!");
	}
}
