/*
 * Draws one textured on-screen button and turns touch phases into press, hold and release events
 * for a listener. The button's state picks which texture and rectangle draw and Touch use, and
 * SetPosition rebuilds those rectangles from the position. Initialize must run before any button
 * is built, because the size factor and grey tint it sets feed every rectangle and the disabled
 * draw. Events reach the listener's call_TchBUTTON through the static callTouchEvent, with an ID
 * and a phase code.
 */
using UnityEngine;

/**
 * 버튼 UI 
 *
 * 자체유저에틴입력물UI오출력처리물클래스、입력검출및출력표시및버튼ID리터너처리행클래스입니다。
 */

public class Button{
	//////////////////////////////////////////////////////////
	//

	/** 버튼일때、의앞취값  */
	public const float SCALE_VALUE = 1.15f;

	/** 버튼형  */
	public const int BUTTON = 0;

	/** 버튼형  */
	public const int BUTTON_DRAG = 1;

	/** 버튼형  */
	public const int BUTTON_REZONE = 2;

	/** 버튼형  */
	public const int BUTTON_DRAG_REZONE = 3;

	/** 버튼상태 : 평시 */
	public const int IDLE = 0;

	/** 버튼상태 : 선택시 */
	public const int SELECTED = 1;

	/** 버튼상태 : 불활성 */
	public const int DISABLE = 2;
	
	/** 버튼상태 : First */
	public const int NONE = 3;
	
	/**
	 * 그리기시간로(카운트)
	 */
	private static float _frame_draw_time = 0.0f;

	/**
	 * 화면에대한비예
	 */
	private float _render_scale = 0;
	
	/** 버튼이벤트를받는리스너 */
	private ButtonListener button_event;
	
	/** 다음버튼에대한참조  */
	public Button nextByButton = null;
	
	/**
	 * 버튼타입
	 */
	private int _button_type = BUTTON;
	
	/**
	 * 버튼의ID
	 */
	public int ID = 0;
	
	/**
	 * 버튼이위치하다이는  x 좌표치
	 */
	private float _button_x = 0.0f;
	
	/**
	 * 버튼이위치하다이는  y 좌표치
	 */
	private float _button_y = 0.0f;

	/** 　보통　시상태입니다　텍스쳐 */
	private Texture _idle_tex;
	
	/** 　선택　　시상태입니다　텍스쳐　 */
	private Texture _select_tex;
	
	/** 　불활성　시상태입니다　텍스쳐　 */
	private Texture _disable_tex;
	
	/** 현재의텍스쳐 */
	private Texture _current_tex;
	
	/// <summary>
	/// Idle rectangle, centred on the button position; the selected and blink rectangles are
	/// enlarged copies with the same centre.
	/// </summary>
	private Rect _idle_rect;
	private Rect _select_rect;
	private Rect _blink_rect;

	/** 현재의버튼［사이즈입니다　Rect] */
	private Rect _current_rect;
	
	/// <summary>
	/// Change only through Set_Button_State so the current texture and rectangle follow.
	/// </summary>
	private int _button_state = IDLE;
	
	static Color _selected_color;
	
	/**
	 * 버튼됬는지를표시한다하or한다플러그
	 */
	private bool _button_blink_flag = false;

	/// <summary>
	/// Blink clock shared by every button; nothing here advances it, and Set_Button_State resets it
	/// on a blinking button.
	/// </summary>
	static public int g_iBlinkTime = 0;
	static public int g_iState;

	/** 초기화　 */
	public Button(Button.ButtonListener _button_delegate, 
		   int		ID,
		   float	x, 
		   float	y, 
		   Texture	tex,
		   Texture	select,
		   Texture	disable,
		   int	button_state, 
		   float	scale, 
		   int	button_type ){
			
		this.button_event = _button_delegate;
		this.ID = ID;
		this._button_type = button_type;
		
		this._idle_tex   = tex;
		this._select_tex = select;
		this._disable_tex = disable;
		this._render_scale   = scale;
		this._button_blink_flag = false;
		
		// Must come before the state is set, since Set_Button_State copies the rectangles built
		// here.
		SetPosition(x, y);
		
		// 상태입력력
		Set_Button_State( button_state );
	}

	static public void Initialize(){
		// Factor multiplied into every rectangle size; buttons built before this call get
		// zero-size rectangles.
		_frame_draw_time = GameCenter.kkU34wb;
		_selected_color = new Color(0.4f,0.4f,0.4f,1);
	}

	static public void Call_Del_Button( Button.ButtonListener _button_delegate, int ID, int button_event ){
		callTouchEvent( _button_delegate, ID, button_event );
	}

	/**
	 * 버튼위치설정치을
	 */
	public void SetPosition(float x,float y){
		_button_x = x;
		_button_y = y;
		
		if(_button_type == BUTTON){
			// Size is texture size times the shared factor times the scale, centred on (x, y): a
			// 64-wide texture with both factors 1 spans x-32 to x+32.
			_idle_rect 	 = new Rect(x - _idle_tex.width*_frame_draw_time*_render_scale/2,
								y - _idle_tex.height*_frame_draw_time*_render_scale/2,
								_idle_tex.width*_frame_draw_time*_render_scale,
								_idle_tex.height*_frame_draw_time*_render_scale);
			
			// Only BUTTON gets this 15 percent larger rectangle: 100 wide becomes 115, starting
			// 7.5 further left.
			_select_rect = new Rect(_idle_rect.xMin - _idle_rect.width*(SCALE_VALUE-1)/2,
								 _idle_rect.yMin - _idle_rect.height*(SCALE_VALUE-1)/2,
								 _idle_rect.width*SCALE_VALUE,
								 _idle_rect.height*SCALE_VALUE);
			
		}else{
			_idle_rect 	 = new Rect(
													x - _idle_tex.width*_frame_draw_time*_render_scale/2,
													y - _idle_tex.height*_frame_draw_time*_render_scale/2,
													_idle_tex.width*_frame_draw_time*_render_scale,
													_idle_tex.height*_frame_draw_time*_render_scale);
		}
		// Moving a button puts it back on the idle rectangle even while selected.
		_current_rect = _idle_rect;
		// The blink rect follows the button to its new position.
		SetBlink(_button_blink_flag);
	}
	
	/**
	 * 버튼위치정보받기를하기위하여
	 */
	public Vector2 GetPosition(){
		return new Vector2( _button_x, _button_y);
	}
	
	/**
	 * 버튼그리기설정치처리
	 */
	public void draw(){
		//뮤트일때는회색
		if( GetState(NONE))return;
		if( GetState(DISABLE)){
			GUI.color = _selected_color;
		}
		if( GetState(IDLE) && _button_blink_flag == true ){
			// Steps of 10 ticks in a 24-step cycle; the larger rectangle shows only on even steps
			// from 18 to 23, so a clock of 185 gives step 18 and the pulse, 195 gives step 19 and
			// normal size.
			g_iState = g_iBlinkTime/10%24;
			if(g_iState >= 18 && g_iState%2 <1)
				GUI.DrawTexture(_blink_rect, _current_tex,ScaleMode.ScaleToFit,true);
			else
				GUI.DrawTexture(_current_rect, _current_tex,ScaleMode.ScaleToFit,true);
		}else{
			GUI.DrawTexture(_current_rect, _current_tex,ScaleMode.ScaleToFit,true);
		}
		if( GetState(DISABLE)){
			// Resets to white, not to the earlier colour.
			GUI.color = Color.white;
		}
	}
	
	/**
	 * 버튼입력받기처리를행한다
	 */
	public bool Touch(int touch_num, float pointer_x, float pointer_y){

		if( GetState( NONE) )return false;
		if( GetState( DISABLE ))return false;
		

		// Only phase 0 can return true, which is what stops ButtonManager.Touch at this button.
		switch(touch_num){
			case 0:
				if( GetState( IDLE )){
					if(isPointInRect(pointer_x,pointer_y,_current_rect)){
						Set_Button_State(SELECTED);
						Call_Del_Button( button_event, ID, 0);
						return true;
					}
				}else if( _button_type == BUTTON_REZONE )
				{
					// A selected REZONE button pressed again toggles back to IDLE and reports
					// ID+1, so on and off arrive as two IDs.
					if(isPointInRect(pointer_x,pointer_y,_current_rect)){
							Set_Button_State(IDLE);
							Call_Del_Button( button_event, ID+1, 0);
							return true;
					}
				}
			break;
			case 1:
				// The else binds to the inner state check, so other types ignore phase 1; sliding
				// off a held button releases it, sliding onto an idle one selects it.
				if(_button_type==BUTTON || _button_type==BUTTON_DRAG)
					if( GetState( SELECTED )){
						//눌러지고、후에간장이버튼입력갯수의오없게버튼범위의중
						if(isPointInRect(pointer_x,pointer_y,_current_rect)){
							Call_Del_Button( button_event, ID, 1);
						}else{
							Set_Button_State(IDLE);
						}
					}else
						if(isPointInRect(pointer_x,pointer_y,_current_rect)){
							Set_Button_State(SELECTED);
							Call_Del_Button( button_event, ID, 0);
						}
			break;
			case 2:
				//손가락때을시
				if(_button_type==BUTTON || _button_type==BUTTON_DRAG){
					if( GetState( SELECTED )){
						// Returns to IDLE first, then reports phase 2 only if the release lands
						// inside.
						Set_Button_State(IDLE);
						if(isPointInRect(pointer_x,pointer_y,_current_rect)){
							Call_Del_Button( button_event, ID, 2);
						}
					}
				}
			break;
			case 3:
			// Cancels a held button without any event.
			if(_button_type==BUTTON || _button_type==BUTTON_DRAG)
					if( GetState( SELECTED ))
						Set_Button_State(IDLE);
			break;
			default://안한다
			break;
		}
		return false;
	}
	
	/**
	 * 버튼상태을골라낸다
	 */
	public bool GetState( int state ) {
		return (_button_state == state);
	}
	
	/**
	 * 버튼의상태을변경시킨다
	 */
	public void Set_Button_State(int state) {
		
		// Any state change on a blinking button restarts the shared clock for all buttons.
		if(_button_blink_flag)
			g_iBlinkTime = 0;
		
		_button_state = state;
		
		switch(state){
			case IDLE:
				_current_tex = _idle_tex;
				_current_rect = _idle_rect;				
			break;
			
			case SELECTED:
				_current_tex = _select_tex;
				// Other types have no enlarged rectangle and keep the idle one.
				if(_button_type == BUTTON)
					_current_rect = _select_rect;
				else
				{
					_current_rect = _idle_rect;
				}
			break;
			
			case DISABLE:
				// REZONE types keep their last texture when disabled.
				if(_button_type == BUTTON || _button_type == BUTTON_DRAG  )
					_current_tex = _disable_tex;
				_current_rect = _idle_rect;
			break;
			
			// NONE keeps the previous texture and rectangle; draw and Touch skip it.
			default:

			break;
		}
	}
	
	/** 버튼점멸지원정　*/
	public void SetBlink( bool _blink_flag ) {
		_button_blink_flag = _blink_flag;
		// 6 percent larger around the centre: 100 wide gives 106, starting 3 further left; rebuilt
		// even when blinking is off.
		_blink_rect = new Rect(
				_idle_rect.xMin - _idle_rect.width*0.06f/2,
				_idle_rect.yMin - _idle_rect.height*0.06f/2,
				_idle_rect.width*1.06f,
				_idle_rect.height*1.06f);
	}
	
	/**
	 * 이벤트아티스트을설정
	 */
	public void SetDelegate( ButtonListener _button_delegate ) {
		this.button_event = _button_delegate;
	}

	static public void callTouchEvent( ButtonListener _button_delegate, int ID, int button_event )	{
		_button_delegate.call_TchBUTTON(ID, button_event );
	}
	
	/**
	 * 주어진좌표이레벨12의다시출력되는보기좌역내에들어갈마귀이지변수대한의설명하면
	 */
	public static bool isPointInRect(float x,float y,float l,float u,float r,float d){
		// Strict comparisons: a point exactly on an edge is outside.
		if(x>l && x<r && y>u && y<d)
			return true;
		return false;
	}
	
	/**
	 * 주어진좌표이레벨13의다시출력되는보기좌역내에들어갈마귀이지변수대한의설명하면
	 */
	public static bool isPointInRect(float x,float y,Rect rect){
		return isPointInRect(x,y,rect.xMin,rect.yMin,rect.xMax,rect.yMax);	
	}
	
	/// <summary>
	/// Phase codes: 0 pressed, 1 held inside, 2 released inside.
	/// </summary>
	public interface ButtonListener {
		void call_TchBUTTON(int ID, int button_event);
		
	}
}
