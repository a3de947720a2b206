using UnityEngine;

public class GameCamera : MonoBehaviour {

	public static float w_w_ratio;
	public static float h_h_ratio;
	
	//계산중。
	private int current_s_width;
	private int current_s_height;
	private float current_s_ratio;
	
	// Constructor
    public GameCamera() {
    
    }
	
	// MonoBehaviour Method
	private void Awake() {
		current_s_width = Screen.width;
		current_s_height = Screen.height;
		current_s_ratio = (float)current_s_height/(float)current_s_width;
		
		// 1.775 is the reference height/width ratio. For a 1080x2160 screen the ratio is 2.0, so
		// h_h_ratio is about 1.127 and w_w_ratio is 0.8875.
		h_h_ratio = current_s_ratio/1.775f;
		w_w_ratio = 1/h_h_ratio;
	
		// Only taller screens zoom out. The static ratios are set on every screen anyway.
		if(current_s_ratio>1.775f)
		{
		
			Camera.main.orthographicSize *= h_h_ratio;
		}
	}
	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
	
}
