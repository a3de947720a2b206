using UnityEngine;

/**
 * 스프라이트 UI
 *
 * A picture drawn centred on a point, sized by the layout scale like the buttons.
 */

public class Sprite{
	/**
	 * 그리기시간로(카운트)
	 */
	private static float _frame_draw_time = 0.0f;

	/** 텍스쳐 */
	private Texture _tex;

	/** 그리기 Rect */
	private Rect _rect;

	/** 초기화　 */
	public Sprite(float x, float y, Texture tex, float scale){
		// x and y are the centre, as for the buttons.
		this._tex = tex;
		this._rect = new Rect(x - tex.width*_frame_draw_time*scale/2,
							y - tex.height*_frame_draw_time*scale/2,
							tex.width*_frame_draw_time*scale,
							tex.height*_frame_draw_time*scale);
	}

	/// <summary>
	/// Call this before creating any sprite, as Button.Initialize.
	/// </summary>
	static public void Initialize(){
		_frame_draw_time = GameCenter.kkU34wb;
	}

	/**
	 * 그리기처리
	 */
	public void Draw(){
		GUI.DrawTexture(_rect, _tex, ScaleMode.ScaleToFit, true);
	}
}
