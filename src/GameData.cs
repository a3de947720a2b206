/*
 * Holds user-interface assets and text. The public Texture fields are serialized by Unity and
 * filled in the Inspector for the main menu, teaching, free, timing and ranking screens; a field
 * left unassigned stays null. Static string arrays carry the Chinese prompt text, which other code
 * reads by index without needing an instance. Nothing here checks an index, so an out-of-range
 * read throws IndexOutOfRangeException.
 */
using UnityEngine;
/// <summary>
/// dialog holds ten message texts (a purchase prompt, teaching-stage announcements, completion, the
/// demo note and network failure), instruction holds five guidance paragraphs, system holds four
/// status prompts, and cue holds seven step headings. cue_content is a 5 by 14 rectangular array
/// read as cue_content[row, column]; C# needs equal row lengths, so short rows are padded with
/// empty entries.
/// </summary>
public class GameData : MonoBehaviour
{
	//主页
	public Texture img_bg;             //背景
	public Texture img_name;           //名称
	public Texture img_nameDown;       //哆啦A梦
	public Texture img_free;           //自由模式图片
	public Texture img_teach;          //教学模式图片
	public Texture img_show;           //演示模式图片
	public Texture img_rank;           //排行榜图片
	//教学模式
	public Texture img_start;          //开始按钮
	public Texture img_restore;        //恢复图片
	public Texture img_continuation;   //续传图片
	public Texture img_next;           //下一步图标
	public Texture img_continue;       //重新开始
	//自由模式
	public Texture img_change;         //记录
	public Texture img_change2;        //打开
	public Texture img_change3;        //关闭
	public Texture img_change4;        //控制按钮
	public Texture img_change5;        //控制按钮
	public Texture img_change6;        //控制按钮
	//计时界面
	public Texture img_paper;          //计时底框
	public Texture img_ok;             //通过按钮
	public Texture img_pass;           //按钮背景
	public Texture img_restart;        //打乱
	public Texture img_openVanish;     //打开透明模式
	public Texture img_closeVanish;    //关闭透明模式
	public Texture img_exit;           //退回
	public Texture img_soundOn;        //声音打开
	public Texture img_soundOff;       //声音关闭

	public Texture img_freeBack;       //上次记录底框
	public Texture img_freeNext;       //下个记录底框
	public Texture img_freeRestart;    //自由重来
	public Texture img_freeRank;       //自由模式排行
	//通用的图片资源
	public Texture img_dialog;         //用来显示文字的图片
	public Texture img_done;           //确定按钮
	public Texture img_pay;            //购买按钮
	public Texture img_back;           //返回按钮
	public Texture img_payRestore;     //恢复购买
	//还原指引使用，如果界面结构变化，则全部需要变化
	public Texture img_F;              //f键
	public Texture img_Fi;             //f'键
	public Texture img_F2;             //f2键
	public Texture img_B;              //b键
	public Texture img_Bi;             //b'键
	public Texture img_B2;             //b2键
	public Texture img_L;              //l键
	public Texture img_Li;             //l'键
	public Texture img_L2;             //l2键
	public Texture img_R;              //r键
	public Texture img_Ri;             //r'键
	public Texture img_R2;             //r2键
	public Texture img_U;              //u键
	public Texture img_Ui;             //u'键
	public Texture img_U2;             //u2键
	public Texture img_D;              //d键
	public Texture img_Di;             //d'键
	public Texture img_D2;             //d2键
	public Texture img_x;              //x键
	public Texture img_xi;             //x'键
	public Texture img_y;              //y键
	public Texture img_yi;             //y'键
	public Texture img_z;              //z键
	public Texture img_zi;             //z'键
	//排行榜
	public Texture img_showClear;      //清除记录
	public Texture img_showOk;         //确定
	public Texture img_showBack;       //返回菜单
	//去广告
	public Texture img_removeAds;      //去广告
	//提示信息
	public static string[] dialog = 
	{
		"是否花费6元购买移除全部广告的功能？",
		"开始第一个操作的教学！",
		"开始第二个操作的教学！",
		"开始第三个操作的教学！",
		"开始第四个操作的教学！下面只要记住这一个操作，就可以学会还原魔方了，赶快开始吧！",
		"恭喜您，魔方已经被您还原好了！",
		"演示模式用来帮助玩家学习魔方其他高级的玩法，且不在一天学会的范围之内！大多数魔方公式的记忆都是参照魔方底面（白面）9块的变化来记忆，点击“打开透视”按钮可以帮助玩家记忆操作和了解操作的本质！",
		"点击“打开透视”按钮可以帮助玩家记忆操作和了解操作的本质！",
		"后面的教学，暂未开放，敬请期待！",
		"无法连接网络……"
	};
	//操作指引
	public static string[] instruction = 
	{
		"后面的恢复需要记4个操作，玩家把这4个操作每个亲自动手练习10遍以上，即可自己独立熟练还原魔方了！",
		"恢复第一面需调整的情况最多、最为复杂，越往后能调整的情况越少！所以后面的恢复甚至比恢复第一面更容易学习！",
		"这4个操作，是选取的魔方所有玩法中入门好记、易学的一套操作，但并不是最快还原的一种。这4个操作全是恢复第一面的操作中一、两个操作的组合！",
		"即将底面（白面）中的一个或两个，移出来再恢复，执行一半操作后玩家自己就能把后一半的操作恢复出来，操作完成已好的白面是肯定不能被打乱的。",
		"记住空间转动的方式和步骤比较复杂，实际是只要记住白面移出的是哪一块或两块又将它恢复的即可！点击“打开透视”按钮可帮助记忆！"
	};
	//系统提示
	public static string[] system = 
	{
		"请先任意打乱魔方，然后开始教学！",
		"请点击选择一个需要恢复的块(黄色标记的块)！",
		"恭喜您！魔方已被您还原了，教学已完成，现在可以返回菜单到自由模式自己动手试一次或重新开始教学！",
		"准备好后点击开始按钮，计时开始游戏!",
	};
	//教学步骤提示
	//顶层标记的黄面的三种位置，“∏”、“一”、“L”（目标块应该移动的目标点）
	//顶层4角块的(黄)位置和(黄)面的朝向共有10种情况，2*2*2*2+1*2*2+1，八种不同状态的位置情况和两种不同状态的黄面朝向、四种不同状态的位置情况和移出顶层的两种不同状态的黄面朝向、一种不同状态的位置情况和移出顶层状态的黄面朝向
	//顶层4边块(移出顶层)黄面的六种位置状态
	public static string[] cue = 
	{
		//分步骤的提示文字
		"调整角度：",
		"调整目标至标准位置：",
		"目标在特殊位置执行操作移出：",
		"旋转顶层至标准位置：",
		"开始操作的教学(请牢记)：",
		"简单旋转中层，恢复中层中间的块！",
		"完成！"
	};
	//需要几步完成(尽量用最少的操作)
	public static string[,] cue_content = 
	{
		{
			//每一步的具体提示文字
			"本教学以白面为第一个恢复的面为例！先将中心块为白色的面调整朝上！",
			"需要先将目标块移出顶层，调整目标块至便于观察的角度。",
			"调整选择的位置至便于观察的角度。",
			"后面的恢复需先将白面朝下，以便于观察和操作！",
			
			//下面调整状态
			"需要先将目标块移至顶层，调整目标块至便于观察的角度。",
			"顶层4角位置恢复(先不关心朝向即是否黄色面朝上)，目前顶层4角只有一块位置是正确的，整体调整魔方角度至此块为标准位置(标记位置)。",
			"顶层4角位置恢复(先不关心朝向即是否黄色面朝上)，目前顶层4角仅一对角线两块位置是正确的，整体调整魔方角度至这两块为标准位置(标记位置)。",
			"顶层4角颜色恢复，目前4个角有3个黄色面朝上且它们不在标准位置(标记位置非黄面朝上)，先整体转动魔方换个角度。",
			"顶层4角颜色恢复，目前4个角有2个黄色面朝上且它们不在标准位置(标记位置是黄面朝上)，先整体转动魔方换个角度。",
			"顶层4角颜色恢复，目前4个角有1个黄色面朝上且它不在标准位置(标记位置)，先整体转动魔方换个角度。",
			"顶层4边中间的块恢复，目前这4块有1个位置是正确的且它不在标准位置(标记位置)，整体转动魔方调整角度。",
			"",
			"",
			""
		},
		{
			"简单旋转目标块至标准位置。",
			"目标块在底层且白面朝下，需先执行一次操作使目标块朝向侧面。",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			""
		},
		{
			"目标块已在顶层，先假定其他任意一块为目标块，执行操作移入它的位置，将它换出(未学会操作，可先跳过此步)。",
			"目标块已在中层，先假定其他任意一块为目标块，执行操作移入它的位置，将它换出(未学会操作，可先跳过此步)。",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			""
		},
		{
			"将目标块移至标记的两个位置之一，且使此块朝向侧面的颜色和此侧面中心块的颜色一致。",
			"将顶层标记的5块调整为黄色(先不关心顶层4角的颜色)，目前标记块黄色组成‘一’形，先调整此形状角度至标准位置。",
			"将顶层标记的5块调整为黄色(先不关心顶层4角的颜色)，目前标记块黄色组成‘L’形，先调整此形状角度至标准位置。",
			"顶层4角位置恢复(先不关心朝向即是否黄色面朝上)，目前顶层4角有相邻两块位置是正确的，先随意转动一下顶层，然后再观察。",
			"顶层4角位置恢复(先不关心朝向即是否黄色面朝上)，目前顶层4角没有1块位置是正确的，先随意转动一下顶层，然后再观察。",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			""
		},
		{
			//目标块已在标准位置
			"目标块已在标准位置，执行操作。",
			"目标块已在标准位置，执行操作(中间层的操作有两个操作，其中一个是另一个的对称的操作，熟练了就会发现其实两个操作是一样的)。",
			"将顶层标记的5块调整为黄色(先不关心顶层4角的颜色)，目前标记块只有中心一块是黄色，直接执行操作。",
			"将顶层标记的5块调整为黄色(先不关心顶层4角的颜色)，目前标记块黄色组成‘一’形且此形状角度正确，直接执行操作。",
			"将顶层标记的5块调整为黄色(先不关心顶层4角的颜色)，目前标记块黄色组成‘L’形且此形状角度正确，直接执行操作。",
			"顶层4角位置恢复(先不关心朝向即是否黄色面朝上)，目前顶层4角只有一块位置是正确的且此块在标准位置(标记位置)，执行操作。",
			"顶层4角位置恢复(先不关心朝向即是否黄色面朝上)，目前顶层4角仅一对角线两块位置是正确的且这两块在标准位置(标记位置)，直接执行操作。",
			"顶层4角颜色恢复，目前4个角有3个黄色面朝上且它们在标准位置(标记位置是黄面朝上)，直接执行一次操作。",
			"顶层4角颜色恢复，目前4个角有2个黄色面朝上且它们在标准位置(标记位置非黄面朝上)，直接执行一次操作。",
			"顶层4角颜色恢复，目前4个角有1个黄色面朝上且它在标准位置(标记位置)，直接执行操作(如一次不能复原，重复执行一次)。",
			"顶层4角颜色恢复，目前4个角没有1个黄色面朝上，直接执行一次操作。",
			"顶层4边中间的块恢复，目前这4块有1个位置是正确的且它在标准位置(标记的位置)，直接执行一次操作。",
			"顶层4边中间的块恢复，目前这4块没有1个位置是正确的，直接执行一次操作。",
			"顶层4边中间的块恢复，执行一次操作之后，需要继续执行一次此操作对称的操作。"
		}
	};
}
