/*
 * Controls how one piece of a puzzle cube is drawn and whether it can be clicked. Awake finds the
 * six face children, the body child and six indicator children by name, and paints the faces and
 * body with the shared mat_black from GameCube.instance. Other code then calls setState, which
 * stores the state, picks materials and the Collider setting, and for STATE_CHOOSE and
 * STATE_TARGET hands off to setVanish when instance.AfQzvbc() is true. setVanish hides every
 * indicator, then picks a see-through layout from the checks giZRxx(10) and giZRxx(5), the static
 * GameCenter.j06YF_b, this piece's ID, its state and hasFinish; setVanishMaterial draws the three
 * common layouts. Every material comes either from the per-piece mat_u to mat_b fields or from
 * shared materials on instance, so instance must be assigned before any piece's Awake runs.
 */
using UnityEngine;
/// <summary>
/// Needs a Collider on the same GameObject and children named u, d, l, r, f, b, body and p_u to
/// p_b; if a child is missing, FindChild returns null and reading .gameObject in Awake throws.
/// </summary>
public class GameCube : MonoBehaviour
{
	//方块状态
	public const int STATE_NORMAL   = 0; //正常
	/// <summary>
	/// State codes are plain ints: setState stores any value but has no default case, so a number
	/// outside these six changes nothing on screen, and isState only compares the stored number.
	/// </summary>
	public const int STATE_MARK     = 1; //标记
	public const int STATE_VANISH   = 2; //透明
	public const int STATE_CHOOSE   = 3; //选中
	public const int STATE_TARGET   = 4; //目标
	public const int STATE_INDICATE = 5; //整齐的显示状态

	//全局引用
	public static GameCenter instance;

	//方块ID
	private int ID;

	//方块的六个面的引用
	private GameObject u;
	private GameObject d;
	private GameObject l;
	private GameObject r;
	private GameObject f;
	private GameObject b;
	private GameObject body;

	/// <summary>
	/// Indicator children, one per face. Only setVanish and setVanishMaterial switch them on; Awake
	/// and setState(STATE_NORMAL) hide all six, and setVanish hides all six again before each
	/// redraw.
	/// </summary>
	private GameObject p_u;
	private GameObject p_d;
	private GameObject p_l;
	private GameObject p_r;
	private GameObject p_f;
	private GameObject p_b;

	//方块面的材质
	public Material mat_u;
	public Material mat_d;
	public Material mat_l;
	public Material mat_r;
	public Material mat_f;
	public Material mat_b;

	//方块状态
	private int state;

	//方块透明模式特殊标色
	private bool hasFinish;
	//初始化
	void Awake()
	{
		//初始化方块的六个面
		this.u = this.transform.FindChild("u").gameObject;
		this.d = this.transform.FindChild("d").gameObject;
		this.l = this.transform.FindChild("l").gameObject;
		this.r = this.transform.FindChild("r").gameObject;
		this.f = this.transform.FindChild("f").gameObject;
		this.b = this.transform.FindChild("b").gameObject;
		this.body = this.transform.FindChild("body").gameObject;
		
		//初始化方块的六个面指示块
		this.p_u = this.transform.FindChild("p_u").gameObject;
		this.p_d = this.transform.FindChild("p_d").gameObject;
		this.p_l = this.transform.FindChild("p_l").gameObject;
		this.p_r = this.transform.FindChild("p_r").gameObject;
		this.p_f = this.transform.FindChild("p_f").gameObject;
		this.p_b = this.transform.FindChild("p_b").gameObject;

		//初始化方块的六个面材质为黑色
		this.u.GetComponent<Renderer>().material = this.mat_u = GameCube.instance.mat_black;
		this.d.GetComponent<Renderer>().material = this.mat_d = GameCube.instance.mat_black;
		this.l.GetComponent<Renderer>().material = this.mat_l = GameCube.instance.mat_black;
		this.r.GetComponent<Renderer>().material = this.mat_r = GameCube.instance.mat_black;
		this.f.GetComponent<Renderer>().material = this.mat_f = GameCube.instance.mat_black;
		this.b.GetComponent<Renderer>().material = this.mat_b = GameCube.instance.mat_black;
		this.body.GetComponent<Renderer>().material = GameCube.instance.mat_black;

		//初始隐藏指示块
		this.p_u.SetActive(false);
		this.p_d.SetActive(false);
		this.p_l.SetActive(false);
		this.p_r.SetActive(false);
		this.p_f.SetActive(false);
		this.p_b.SetActive(false);
	}

	//刷新方法
	void Update()
	{
	}

	//得到和设定ID
	public void setID(int id)
	{
		// ID is read only by setVanish, which groups pieces by it: 0 to 8 (the top layer per the
		// comments there), 9 to 17, and 18 upward, with 4, 9, 11, 13 and 15 singled out. Nothing
		// checks the range, so a negative ID falls in the 0 to 8 group.
		this.ID = id;
	}
	public int getID()
	{
		return this.ID;
	}

	/*
	 * 重新设定整个方块的位置变换后的局部的欧拉角，四舍五入到最近的90度
	*/
	public void resetTransform(Vector3 v)
	{
		//①更改方块本身的位置
		this.transform.localPosition = new Vector3(v.x, v.y, v.z);
		//②更改方块的欧拉角
		int x = ((int)this.transform.localEulerAngles.x + 360 + 30) % 360 / 90 * 90;
		int y = ((int)this.transform.localEulerAngles.y + 360 + 30) % 360 / 90 * 90;
		int z = ((int)this.transform.localEulerAngles.z + 360 + 30) % 360 / 90 * 90;
		this.transform.localEulerAngles = new Vector3(x, y, z);
	}
	/*
	 * 设定方块的状态
	 * @param state 方块状态
	*/
	public void setState(int state)
	{
		// The state is stored before any painting, so setVanish, called from the CHOOSE and TARGET
		// cases, sees the new state through isState.
		this.state = state;
		//根据不同的状态更改方块颜色
		switch(state)
		{
		//正常状态方块的颜色改变
		case GameCube.STATE_NORMAL:
			// Only STATE_NORMAL and STATE_MARK leave the Collider enabled; the other four cases
			// disable it, so physics raycasts stop hitting pieces in those states.
			this.gameObject.GetComponent<Collider>().enabled = true;
			// Puts back the per-piece face materials and hides all indicators, undoing whatever an
			// earlier state or see-through layout drew.
			this.u.GetComponent<Renderer>().material = this.mat_u;
			this.d.GetComponent<Renderer>().material = this.mat_d;
			this.l.GetComponent<Renderer>().material = this.mat_l;
			this.r.GetComponent<Renderer>().material = this.mat_r;
			this.f.GetComponent<Renderer>().material = this.mat_f;
			this.b.GetComponent<Renderer>().material = this.mat_b;
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_black;
			this.p_u.SetActive(false);
			this.p_d.SetActive(false);
			this.p_l.SetActive(false);
			this.p_r.SetActive(false);
			this.p_f.SetActive(false);
			this.p_b.SetActive(false);
		break;
		//标记状态方块的颜色改变
		case GameCube.STATE_MARK:
			this.gameObject.GetComponent<Collider>().enabled = true;
			// Unlike STATE_NORMAL, this case leaves the indicator children as they were.
			this.u.GetComponent<Renderer>().material = GameCube.instance.mat_mark;
			this.d.GetComponent<Renderer>().material = GameCube.instance.mat_mark;
			this.l.GetComponent<Renderer>().material = GameCube.instance.mat_mark;
			this.r.GetComponent<Renderer>().material = GameCube.instance.mat_mark;
			this.f.GetComponent<Renderer>().material = GameCube.instance.mat_mark;
			this.b.GetComponent<Renderer>().material = GameCube.instance.mat_mark;
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_black;
		break;
		//透明状态方块的颜色改变
		case GameCube.STATE_VANISH:
			// Faces and body all take mat_vanish, and no indicator is touched.
			this.GetComponent<Collider>().enabled = false;
			this.u.GetComponent<Renderer>().material = instance.mat_vanish;
			this.d.GetComponent<Renderer>().material = instance.mat_vanish;
			this.l.GetComponent<Renderer>().material = instance.mat_vanish;
			this.r.GetComponent<Renderer>().material = instance.mat_vanish;
			this.f.GetComponent<Renderer>().material = instance.mat_vanish;
			this.b.GetComponent<Renderer>().material = instance.mat_vanish;
			this.body.GetComponent<Renderer>().material = instance.mat_vanish;
		break;
		//选中状态方块的颜色改变
		case GameCube.STATE_CHOOSE:
			this.GetComponent<Collider>().enabled = false;
			this.u.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
			this.d.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
			this.l.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
			this.r.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
			this.f.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
			this.b.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
			//如果是透明模式，则还需要刷新当前方块的透明状态
			if(GameCube.instance.AfQzvbc())
				this.setVanish(true);
		break;
		//目标方块的颜色状态
		case GameCube.STATE_TARGET:
			this.GetComponent<Collider>().enabled = false;
			// Faces keep their own materials; only the body changes to mat_target.
			this.u.GetComponent<Renderer>().material = this.mat_u;
			this.d.GetComponent<Renderer>().material = this.mat_d;
			this.l.GetComponent<Renderer>().material = this.mat_l;
			this.r.GetComponent<Renderer>().material = this.mat_r;
			this.f.GetComponent<Renderer>().material = this.mat_f;
			this.b.GetComponent<Renderer>().material = this.mat_b;
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_target;
			//如果是透明模式，则还需要刷新当前方块的透明状态
			if(GameCube.instance.AfQzvbc())
				this.setVanish(true);
		break;
		//整齐显示模式下方块的颜色状态
		case GameCube.STATE_INDICATE:
			// Same face restore as STATE_TARGET but with mat_choose on the body, and no setVanish
			// call even when AfQzvbc() is true.
			this.GetComponent<Collider>().enabled = false;
			this.u.GetComponent<Renderer>().material = this.mat_u;
			this.d.GetComponent<Renderer>().material = this.mat_d;
			this.l.GetComponent<Renderer>().material = this.mat_l;
			this.r.GetComponent<Renderer>().material = this.mat_r;
			this.f.GetComponent<Renderer>().material = this.mat_f;
			this.b.GetComponent<Renderer>().material = this.mat_b;
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
		break;
		}
	}
	/*
	 * 判断方块是否为指定状态
	 * @param state 指定状态
	 * @return 指定状态与当前状态是否相符
	*/
	public bool isState(int state)
	{
		return this.state == state;
	}
	/*
	 * 设置当前方块的透明模式下的颜色
	 * @param vanishState 当前方块的透明状态(true 透明   false 不透明)
	*/
	public void setVanish(bool vanishState)
	{
		// Every indicator is hidden first, so only the ones a branch below switches back on stay
		// visible.
		this.p_u.SetActive(false);
		this.p_d.SetActive(false);
		this.p_l.SetActive(false);
		this.p_r.SetActive(false);
		this.p_f.SetActive(false);
		this.p_b.SetActive(false);
		
		// Three branches, checked in order: giZRxx(10), then giZRxx(5), then the default branch.
		// In the first two, a false vanishState restores the piece's own face materials and a
		// black body whatever the state.
		if(GameCube.instance.giZRxx(10))//显示面转换
		{
			if(vanishState)
			{
				// IDs below 9 keep only the top face and its white indicator through mode 1; every
				// other ID vanishes fully.
				if(this.ID < 9)
					this.setVanishMaterial(1);//中间转化为透明，但要区分黄白面
				else
					this.setVanishMaterial(0);//设置全部变成透明
			}
			else
			{
				this.u.GetComponent<Renderer>().material = this.mat_u;
				this.d.GetComponent<Renderer>().material = this.mat_d;
				this.l.GetComponent<Renderer>().material = this.mat_l;
				this.r.GetComponent<Renderer>().material = this.mat_r;
				this.f.GetComponent<Renderer>().material = this.mat_f;
				this.b.GetComponent<Renderer>().material = this.mat_b;
				this.body.GetComponent<Renderer>().material = GameCube.instance.mat_black;
			}
		}
		else if(GameCube.instance.giZRxx(5))//目标转换
		{
			if(vanishState)
			{
				// action is read once from Or51Fib(); the values 0 and 1 and any other value each
				// split the IDs differently among modes 2, 1 and 0.
				int action = GameCube.instance.Or51Fib();
				
				if(action == 0)
				{
					// For example, ID 3 gets mode 2 (its coloured faces plus their indicators) and
					// ID 20 vanishes completely.
					if(this.ID < 9)
						this.setVanishMaterial(2);
					else
						this.setVanishMaterial(0);
				}
				else if(action == 1)
				{
					// IDs 0 to 8 keep their top face; 9 to 17, except 13, show their coloured
					// faces; 13 and 18 upward vanish.
					if(this.ID < 9)
						this.setVanishMaterial(1);
					else if(this.ID < 18 && this.ID != 13)
						this.setVanishMaterial(2);
					else
						this.setVanishMaterial(0);
				}
				else
				{
					// IDs 0 to 8 keep their top face, 18 upward show their coloured faces, and 9
					// to 17 vanish.
					if(this.ID < 9)
						this.setVanishMaterial(1);
					else if(this.ID > 17)
						this.setVanishMaterial(2);
					else
						this.setVanishMaterial(0);
				}
			}
			else
			{
				this.u.GetComponent<Renderer>().material = this.mat_u;
				this.d.GetComponent<Renderer>().material = this.mat_d;
				this.l.GetComponent<Renderer>().material = this.mat_l;
				this.r.GetComponent<Renderer>().material = this.mat_r;
				this.f.GetComponent<Renderer>().material = this.mat_f;
				this.b.GetComponent<Renderer>().material = this.mat_b;
				this.body.GetComponent<Renderer>().material = GameCube.instance.mat_black;
			}
		}
		else
		{
			if(vanishState)
			{
				if(GameCenter.j06YF_b)//恢复第一面模式
				{
					// While j06YF_b is set, the layout depends on the state stored by setState.
					if(this.isState(GameCube.STATE_CHOOSE))
					{
						this.u.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
						this.d.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
						this.l.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
						this.r.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
						this.f.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
						this.b.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
						this.body.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					}
					else if(this.isState(GameCube.STATE_TARGET))
					{
						// The u face is not assigned here, so it keeps its current material; when
						// reached from setState(STATE_TARGET), that is mat_u.
						if(this.ID <= 8) //顶层
						{
							this.d.GetComponent<Renderer>().material = instance.mat_vanish;
							this.l.GetComponent<Renderer>().material = instance.mat_vanish;
							this.r.GetComponent<Renderer>().material = instance.mat_vanish;
							this.f.GetComponent<Renderer>().material = instance.mat_vanish;
							this.b.GetComponent<Renderer>().material = instance.mat_vanish;
							this.p_u.SetActive(true);
							this.p_u.GetComponent<Renderer>().material = GameCube.instance.mat_p_white;
						}
						else if(this.ID == 9) //左前角
						{
							// Faces l and f keep their current materials and get their indicators
							// with mat_p_green and mat_p_orange.
							this.u.GetComponent<Renderer>().material = instance.mat_vanish;
							this.d.GetComponent<Renderer>().material = instance.mat_vanish;
							this.r.GetComponent<Renderer>().material = instance.mat_vanish;
							this.b.GetComponent<Renderer>().material = instance.mat_vanish;
							this.p_l.SetActive(true);
							this.p_l.GetComponent<Renderer>().material = GameCube.instance.mat_p_green;
							this.p_f.SetActive(true);
							this.p_f.GetComponent<Renderer>().material = GameCube.instance.mat_p_orange;
						}
						else if(this.ID == 11) //右前角
						{
							this.u.GetComponent<Renderer>().material = instance.mat_vanish;
							this.d.GetComponent<Renderer>().material = instance.mat_vanish;
							this.l.GetComponent<Renderer>().material = instance.mat_vanish;
							this.b.GetComponent<Renderer>().material = instance.mat_vanish;
							this.p_r.SetActive(true);
							this.p_r.GetComponent<Renderer>().material = GameCube.instance.mat_p_blue;
							this.p_f.SetActive(true);
							this.p_f.GetComponent<Renderer>().material = GameCube.instance.mat_p_orange;
						}
						else if(this.ID == 15) //左后角
						{
							this.u.GetComponent<Renderer>().material = instance.mat_vanish;
							this.d.GetComponent<Renderer>().material = instance.mat_vanish;
							this.r.GetComponent<Renderer>().material = instance.mat_vanish;
							this.f.GetComponent<Renderer>().material = instance.mat_vanish;
							this.p_l.SetActive(true);
							this.p_l.GetComponent<Renderer>().material = GameCube.instance.mat_p_green;
							this.p_b.SetActive(true);
							this.p_b.GetComponent<Renderer>().material = GameCube.instance.mat_p_red;
						}
						else //右后角
						{
							// Every TARGET piece with an ID above 8 other than 9, 11 and 15 lands
							// here: r and b are kept and get indicators, and u, d, l and f vanish.
							this.u.GetComponent<Renderer>().material = instance.mat_vanish;
							this.d.GetComponent<Renderer>().material = instance.mat_vanish;
							this.l.GetComponent<Renderer>().material = instance.mat_vanish;
							this.f.GetComponent<Renderer>().material = instance.mat_vanish;
							this.p_r.SetActive(true);
							this.p_r.GetComponent<Renderer>().material = GameCube.instance.mat_p_blue;
							this.p_b.SetActive(true);
							this.p_b.GetComponent<Renderer>().material = GameCube.instance.mat_p_red;
						}
						// Runs after whichever ID branch was taken, so every target piece ends
						// with a mat_target body.
						this.body.GetComponent<Renderer>().material = GameCube.instance.mat_target;
					}
					else if(this.isState(GameCube.STATE_INDICATE))
					{
						this.u.GetComponent<Renderer>().material = instance.mat_vanish;
						this.d.GetComponent<Renderer>().material = instance.mat_vanish;
						this.l.GetComponent<Renderer>().material = instance.mat_vanish;
						this.r.GetComponent<Renderer>().material = instance.mat_vanish;
						this.f.GetComponent<Renderer>().material = instance.mat_vanish;
						this.b.GetComponent<Renderer>().material = instance.mat_vanish;
						this.body.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					}
					else
					{
						//下面两层全部透明
						if(this.ID > 8)
							setVanishMaterial(0);
						//顶层已完成的块保留顶面
						else if(this.hasFinish)
							setVanishMaterial(1);
						//顶层
						else
							setVanishMaterial(0);
					}
				}
				else if(this.ID == 4)
				{
					// Without j06YF_b, only ID 4 keeps its top face and white indicator, whatever
					// its state; every other ID vanishes fully.
					setVanishMaterial(1);
				}
				else
				{
					setVanishMaterial(0);
				}
			}
			else
			{
				// Turning see-through off in the default branch restores materials according to
				// the stored state.
				if(this.isState(GameCube.STATE_CHOOSE))
				{
					this.u.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					this.d.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					this.l.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					this.r.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					this.f.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					this.b.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
					this.body.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
				}
				else if(this.isState(GameCube.STATE_TARGET))
				{
					this.u.GetComponent<Renderer>().material = this.mat_u;
					this.d.GetComponent<Renderer>().material = this.mat_d;
					this.l.GetComponent<Renderer>().material = this.mat_l;
					this.r.GetComponent<Renderer>().material = this.mat_r;
					this.f.GetComponent<Renderer>().material = this.mat_f;
					this.b.GetComponent<Renderer>().material = this.mat_b;
					this.body.GetComponent<Renderer>().material = GameCube.instance.mat_target;
				}
				else if(this.isState(GameCube.STATE_INDICATE))
				{
					this.u.GetComponent<Renderer>().material = this.mat_u;
					this.d.GetComponent<Renderer>().material = this.mat_d;
					this.l.GetComponent<Renderer>().material = this.mat_l;
					this.r.GetComponent<Renderer>().material = this.mat_r;
					this.f.GetComponent<Renderer>().material = this.mat_f;
					this.b.GetComponent<Renderer>().material = this.mat_b;
					this.body.GetComponent<Renderer>().material = GameCube.instance.mat_choose;
				}
				else if(!this.isState(GameCube.STATE_MARK) && !this.isState(GameCube.STATE_VANISH))
				{
					// Reached for STATE_NORMAL or any unknown state. STATE_MARK and STATE_VANISH
					// pieces keep their current face materials, though their indicators were
					// already hidden above.
					this.u.GetComponent<Renderer>().material = this.mat_u;
					this.d.GetComponent<Renderer>().material = this.mat_d;
					this.l.GetComponent<Renderer>().material = this.mat_l;
					this.r.GetComponent<Renderer>().material = this.mat_r;
					this.f.GetComponent<Renderer>().material = this.mat_f;
					this.b.GetComponent<Renderer>().material = this.mat_b;
					this.body.GetComponent<Renderer>().material = GameCube.instance.mat_black;
				}
			}
		}
	}
	//特定状态下，设置对应状态下某个面需要显示的问题
	//mode为0全部透明，为1只保留顶面，为2保留有颜色的面并显示指示块
	private void setVanishMaterial(int mode)
	{
		// Any mode other than 0, 1 or 2 changes nothing. Modes 1 and 2 only switch indicators on,
		// so they rely on setVanish having hidden all six first.
		if(mode == 0)
		{
			this.u.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.d.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.l.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.r.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.f.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.b.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
		}
		else if(mode == 1)
		{
			this.u.GetComponent<Renderer>().material = this.mat_u;
			this.d.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.l.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.r.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.f.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.b.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			this.p_u.SetActive(true);
			this.p_u.GetComponent<Renderer>().material = GameCube.instance.mat_p_white;
		}
		else if(mode == 2)
		{
			this.body.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			
			// A face counts as coloured when its material colour differs from mat_black's colour;
			// a face that still holds mat_black from Awake vanishes. Each kept face shows its own
			// indicator with a fixed material, for example d with mat_p_yellow.
			if(this.mat_u.color != GameCube.instance.mat_black.color)
			{
				this.u.GetComponent<Renderer>().material = this.mat_u;
				this.p_u.SetActive(true);
				this.p_u.GetComponent<Renderer>().material = GameCube.instance.mat_p_white;
			}
			else
				this.u.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			
			if(this.mat_d.color != GameCube.instance.mat_black.color)
			{
				this.d.GetComponent<Renderer>().material = this.mat_d;
				this.p_d.SetActive(true);
				this.p_d.GetComponent<Renderer>().material = GameCube.instance.mat_p_yellow;
			}
			else
				this.d.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
			
			if(this.mat_l.color != GameCube.instance.mat_black.color)
			{
				this.l.GetComponent<Renderer>().material = this.mat_l;
				this.p_l.SetActive(true);
				this.p_l.GetComponent<Renderer>().material = GameCube.instance.mat_p_green;
			}
			else
				this.l.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;

			if(this.mat_r.color != GameCube.instance.mat_black.color)
			{
				this.r.GetComponent<Renderer>().material = this.mat_r;
				this.p_r.SetActive(true);
				this.p_r.GetComponent<Renderer>().material = GameCube.instance.mat_p_blue;
			}
			else
				this.r.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;

			if(this.mat_f.color != GameCube.instance.mat_black.color)
			{
				this.f.GetComponent<Renderer>().material = this.mat_f;
				this.p_f.SetActive(true);
				this.p_f.GetComponent<Renderer>().material = GameCube.instance.mat_p_orange;
			}
			else
				this.f.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;

			if(this.mat_b.color != GameCube.instance.mat_black.color)
			{
				this.b.GetComponent<Renderer>().material = this.mat_b;
				this.p_b.SetActive(true);
				this.p_b.GetComponent<Renderer>().material = GameCube.instance.mat_p_red;
			}
			else
				this.b.GetComponent<Renderer>().material = GameCube.instance.mat_vanish;
		}
	}
	/*
	 * 设置当前块的标色状态
	 * @param finish 标色状态
	*/
	public void setFinishState(bool finish)
	{
		// Only stores the flag and repaints nothing. It is read on the next setVanish call, in the
		// j06YF_b default branch, for IDs 0 to 8 that are not in STATE_CHOOSE, STATE_TARGET or
		// STATE_INDICATE.
		this.hasFinish = finish;
	}
}
