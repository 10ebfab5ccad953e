/*
 * Holds one sun setting: three RGB colours, a height and a scale, which setSunState fills after
 * checking them. getRGB hands the colours out one row per part, the layout Soleil reads.
 */
using UnityEngine;

public class SunState :  MonoBehaviour
{
	// attribut utiliser pour le soleil
	//============================================
	public int id;
	private float r;
	private float g;
	private float b;
	private float r2;
	private float g2;
	private float b2;
	private float r3;
	private float g3;
	private float b3;
	//============================================
	public float posY;
	public float scale;

	/// <summary>
	/// Each array needs exactly three entries within [0,255], else a UnityException is thrown. id
	/// is stored before the checks, so it changes even when they fail, while the colours, posY and
	/// scale keep their old values.
	/// </summary>
	public void setSunState(int id,float[] rgb1, float[] rgb2, float[] rgb3, float y, float s){
		//utilisation d'ID pour verifier que l'état est "unique"
		this.id = id;

		if(rgb1.Length != 3 || rgb2.Length != 3 || rgb3.Length != 3){
			throw new UnityException("Les tab de couleurs du soleil doivent être composés de 3 couleurs");
		}

		bool error = false;
		//verification des valeurs rgb
		for(int i = 0; !error && i < rgb1.Length; i++){
			if(rgb1[i] > 255 || rgb1[i] < 0){
				error = true;
			}
		}
		for(int i = 0; !error && i < rgb2.Length; i++){
			if(rgb2[i] > 255 || rgb2[i] < 0){
				error = true;
			}
		}
		for(int i = 0; !error && i < rgb3.Length; i++){
			if(rgb3[i] > 255 || rgb3[i] < 0){
				error = true;
			}
		}
		if(!error){
			//on affecte les valeurs a l'objet
			r = rgb1[0];
			g = rgb1[1];
			b = rgb1[2];

			r2 = rgb2[0];
			g2 = rgb2[1];
			b2 = rgb2[2];

			r3 = rgb3[0];
			g3 = rgb3[1];
			b3 = rgb3[2];

			posY = y;
			scale = s;		
		}else{
			throw new UnityException("Les valeurs des couleurs du soleil doivent etre comprises entre 0,255");
		}		
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public float[][] getRGB(){
		// Builds new arrays on every call, so changing the result never alters this state.
		return new float[][]{new float[]{r,g,b},new float[]{r2,g2,b2},new float[]{r3,g3,b3}};
	}

	public float getPosY(){return posY;}
	public float getScale(){return scale;}

	public string toString(){
		return " RGB1 :"+r+","+g+","+b+", RGB2 :"+r2+","+g2+","+b2+", RGB3 :"+r3+","+g3+","+b3+", Y :"+ posY +", scale : " + scale;
	}
}
