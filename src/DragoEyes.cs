using UnityEngine;

public class DragoEyes : MonoBehaviour {
	
	[Space(8f)]// añade espacio dentro del inspector y separar lineas
	[Header("Manage the Eyes animation by anims events")]
	
	
	public Material[] EyesColors; // Gestiona el array de materiales
	private int colorIndex; // Gestiona el indice del array

	public void Eyes(int dragoEyes)
	{
	}

	public void ChangeColor (Transform eyes)
	{

			// Index 0 is reached only after a wrap.
			colorIndex = colorIndex + 1; // incrementa textura de material Ojos

			// Wraps to 0 after the last material; with an empty array the index never wraps.
			if (colorIndex ==  EyesColors.Length)
			{
				colorIndex = 0; // reinicia textura de material Ojos
			}
			eyes.GetComponent<Renderer>().material = EyesColors[colorIndex];
	}
}
