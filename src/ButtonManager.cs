/*
 * Keeps buttons in a singly linked list chained through nextByButton and fans drawing, touch
 * input, state, blink and position calls out over it in the order the buttons were added. Every
 * button it builds shares the one listener given to the constructor.
 */
using UnityEngine;

/**
 * 버튼매니지먼트꾸러미
 */
public class ButtonManager{
	// 버튼
	private Button _header_button;
	private Button.ButtonListener _button_delegate;

	/** 초기화  */
	public ButtonManager( Button.ButtonListener _button_delegate ){
		this._button_delegate = _button_delegate;
		_header_button = null;
	}

	/**버튼입력력*/
	public Button addButton(int ID, float x, float y, 
					 Texture tex, Texture select, Texture disable, 
					 int button_state, float scale, int button_type ){

		Button button = new Button(_button_delegate, ID ,x, y, tex, select, disable, button_state, scale, button_type);
		
		if(_header_button == null){
			_header_button = button;
		}else{
			Button tmp_button = _header_button;
			// Walks to the tail so the new button goes last; each add costs one pass over the
			// list.
			while(tmp_button.nextByButton != null)
				tmp_button = tmp_button.nextByButton;
			tmp_button.nextByButton = button;
		}
		
		return button;
	}

	/**버튼입력력*/
	public Button addButton(int ID, float x, float y, Texture tex, Texture select , int button_state, float scale){
		// REZONE button that reuses the idle texture as its disabled texture.
		return addButton(ID, x, y, tex, select, tex, button_state, scale, Button.BUTTON_REZONE);
	}
	
	/**
	 * 버튼입력력
	 */
	public Button addButton(int ID, float x, float y, Texture tex, int button_state, float scale){
		// Plain BUTTON showing the same texture in every state.
		return addButton(ID, x, y, tex, tex, tex, button_state, scale, Button.BUTTON);
	}
	
	/**
	 * 모든버튼의상태을변경시킨다
	 */
	public void setButtonsState(int button_state) {
		Button tmp_button = _header_button;
		while(tmp_button!=null){
			tmp_button.Set_Button_State(button_state);
			tmp_button = tmp_button.nextByButton;
		}
	}
	
	/**
	 * 버튼의상태을변경시킨다
	 */
	public bool setButtonState(int ID, int button_state) {
		
		Button tmp_button = _header_button;
		while(tmp_button!=null){
			// Only the first button with this ID changes; false means none has it.
			if(tmp_button.ID==ID){
				tmp_button.Set_Button_State(button_state);
				return true;
			}
			tmp_button = tmp_button.nextByButton;
		}
		return false;
	}

	/**
	 * 버튼됬는지를표시한다하or한다플러그
	 */
	public void setButtonsBlink(bool _blink_flag) {
		Button tmp_button = _header_button;
		while(tmp_button!=null){
			tmp_button.SetBlink(_blink_flag);
			tmp_button = tmp_button.nextByButton;
		}
	}

	/**
	 * 버튼의위치설정치을
	 */
	public bool setButtonPosition(int ID, float x, float y) {
		Button tmp_button = _header_button;
		while(tmp_button!=null){
			if(tmp_button.ID==ID){
				tmp_button.SetPosition(x,y);
				return true;
			}
			tmp_button = tmp_button.nextByButton;
		}
		return false;
	}

	/**
	 * 버튼처리을행한다
	 */
	public void Draw() {
		Button tmp_button = _header_button;
		while(tmp_button!=null){
			tmp_button.draw();
			tmp_button = tmp_button.nextByButton;
		}
	}
	
	/**
	 * 버튼입력력처리을행한다
	 */
	public bool Touch(int touch_num, float pointer_x, float pointer_y) {
		Button tmp_button = _header_button;
		while(tmp_button!=null){
			// Stops at the first button returning true, so among overlapping buttons the one added
			// earliest takes a press; other phases reach every button.
			if(tmp_button.Touch(touch_num, pointer_x, pointer_y)==true)
				return true;
			tmp_button = tmp_button.nextByButton;
		}
		return false;
	}

	/**
	 * 개방하다처리를행한다
	 */
	public void release() {
		// Drops only the head reference; the buttons stay chained to each other.
		_header_button = null;
	}

}
