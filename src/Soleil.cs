/*
 * Drives the sun's three sprites (Soleil, Soleil2 and halo) from the SunState held by the Main
 * object. Start reads that state once and paints all three parts at once. Each Update fetches the
 * state again and eases the sun's height and colours toward it, while FixedUpdate slides the sun
 * sideways after the Player. The nine colour fields hold the colours last painted; animColor steps
 * them each frame and changeColor writes them back.
 */
using UnityEngine;

public class Soleil : MonoBehaviour {
	//couleur actuelle du soleil
	private float r;
	private float g;
	private float b;

	/// <summary>
	/// r2, g2, b2 track Soleil2 and r3, g3, b3 track the halo, as r, g, b track Soleil, on a 0 to
	/// 255 scale.
	/// </summary>
	private float r2;
	private float g2;
	private float b2;

	private float r3;
	private float g3;
	private float b3;

	private Color rgb1;
	private Color rgb2;
	private Color rgb3;

	private GameObject s;
	private GameObject s2;

	private GameObject halo;

	/// <summary>
	/// Colour change per channel per frame, so a full 0 to 255 swing takes 255 / 0.5 = 510 frames.
	/// </summary>
	private const float SPEED_ANIM = 0.5f;

	//valeur obtenue dans main
	public SunState state;
	//position en Y
	public float posY;
	//facteur de suivie du joueur
	public float speedFollow;
	//taille du soleil
	public float scale;
	//transparence
	private byte alpha;

	// Use this for initialization
	void Start () {
		s = GameObject.Find("Soleil");
		s2 = GameObject.Find("Soleil2");
		halo = GameObject.Find("halo");

		// Main supplies the target state; Update asks again every frame, so a new SunState takes
		// effect without a restart.
		state = GameObject.Find("Main").GetComponent<Main>().getSunState();

		r = state.getRGB()[0][0];
		g = state.getRGB()[0][1];
		b = state.getRGB()[0][2];
		r2 = state.getRGB()[1][0];
		g2 = state.getRGB()[1][1];
		b2 = state.getRGB()[1][2];
		r3 = state.getRGB()[2][0];
		g3 = state.getRGB()[2][1];
		b3 = state.getRGB()[2][2];

		posY = state.getPosY();
		speedFollow = 1;
		scale = state.getScale();
		alpha = 255;

		// Paints each part straight to its start colour; part numbers 1, 2 and 3 pick Soleil,
		// Soleil2 and halo.
		changeColor(r,g,b,1);
		changeColor(r2,g2,b2,2);
		changeColor(r3,g3,b3,3);
	}
	
	// Update is called once per frame
	void Update () {
		state = GameObject.Find("Main").GetComponent<Main>().getSunState();
		// Applies the scale field that Start copied from the state; later changes to the state's
		// scale are not read here.
		setScale(scale);
		// t is deltaTime times 0.05, so at 60 frames per second each frame closes only about 0.08%
		// of the height gap.
		animPos(state.getPosY(),0.05f);
		animColor(state.getRGB()[0][0] ,state.getRGB()[0][1],state.getRGB()[0][2],SPEED_ANIM,1);
		animColor(state.getRGB()[1][0] ,state.getRGB()[1][1],state.getRGB()[1][2],SPEED_ANIM,2);
		animColor(state.getRGB()[2][0] ,state.getRGB()[2][1],state.getRGB()[2][2],SPEED_ANIM,3);
	}

	// FixedUpdate is called at a fixed time step
	void FixedUpdate(){
		followPlayer(speedFollow);
	}

	//fait suivre le joueur par le soleil avec un lissage (lerp)
	private void followPlayer(float speed){
		// Runs from FixedUpdate, where Time.deltaTime is the fixed step; with speed 1 and a 0.02 s
		// step the sun covers 2% of its horizontal gap to the Player per step.
		Transform l = GameObject.Find("Player").transform;
	
		float x = Mathf.Lerp(transform.position.x, l.position.x, speed * Time.deltaTime);
		Vector3 lerpState = new Vector3(x,transform.localPosition.y,transform.position.z);	
		transform.position =lerpState;

	}

	//anime la position en Y
	private void animPos(float endY, float speed){
		float y = Mathf.Lerp(transform.position.y, endY, Time.deltaTime*speed);
		Vector3 lerpState = new Vector3(transform.position.x, y, transform.position.z);
		transform.position = lerpState;
		posY = endY;
	}

	//verifie la couleur du soleil
	private bool isColor(int red, int green, int blue){
		return (r == red && b == blue && g == green);
	}

	//anime la couleur
	private void animColor(float red, float green, float blue, float speed, int part){
		// These locals shadow the fields, so the chosen part's colour is copied in and saved only
		// when changeColor writes it back.
		float r,g,b;
		if(part == 1){
			r = this.r;
			g = this.g;
			b = this.b;		
		}else if(part == 2){
			r = this.r2;
			g = this.g2;
			b = this.b2;
		}else if(part == 3){
			r = this.r3;
			g = this.g3;
			b = this.b3;
		}else{
			// Any part number other than 1, 2 or 3 throws.
			throw new UnityException("Il n'y a que 3 couleurs possibles dans le soleil");
		}

		// Each channel steps toward its target and is clamped so it can't overshoot: r 100, target
		// 100.3, speed 0.5 gives 100.5, clamped to 100.3. A channel already at its target is left
		// unchanged.
		if(r < red){
			r+= speed;
			if(r > red){
				r = red; 
			}				
		}else if(r > red){
			r-=speed;
			if(r < red){
				r = red;
			}
		}

		if(g < green){
			g+= speed;
			if(g > green){
				g= green;
			}
		}else if(g > green){
			g-=speed;
			if(g < green){
				g = green;
			}
		}

		if(b < blue){
			b+=speed;
			if(b > blue){
				b = blue;
			}
		}else if(b > blue){
			b-=speed;
			if(b < blue){
				b = blue;
			}
		}
		changeColor(r,g,b, part);
	}

	//change la couleur du soleil
	private void changeColor(float red, float green, float blue, int part){
		if(r >= 0 && r <= 255 && r >= 0 && r <= 255 && r >= 0 && r <= 255){
			// The byte casts drop the fraction, so 200.7 shows as 200, while the unrounded value
			// is what gets stored; alpha stays 255.
			Color col = new Color32 ((byte) red,(byte)green,(byte)blue,alpha);
			if(part == 1){
				s.GetComponent<SpriteRenderer>().color = col;
				this.r = red;
				this.b = blue;
				this.g = green;
			}else if(part == 2){
				s2.GetComponent<SpriteRenderer>().color = col;
				this.r2 = red;
				this.b2 = blue;
				this.g2 = green;
			}else if(part == 3){
				halo.GetComponent<SpriteRenderer>().color = col;
				this.r3 = red;
				this.b3 = blue;
				this.g3 = green;
			}		
			else{
				throw new UnityException("Erreur - Le soleil n'a que 3 couleurs");
			}
		}else{
			throw new UnityException("Erreur - Une couleur du soleil n'est pas [0,255]");
		}	
	}

	//change la taille du soleil
	private void setScale(float i){
		Vector3 v = new Vector3(i,i,i);
		s.transform.localScale = v;
	}

	private void setR(float red){r = red;}
	private void setB(float blue){b = blue;}
	private void setG(float green){g = green;}
}
