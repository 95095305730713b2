using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Linq;

#pragma warning disable CS0219, CS0618

public class main : MonoBehaviour
{
    #region audio

    /// <summary>
    /// Every sound goes through playmusic, which calls PlayOneShot on this one source, so clips
    /// started close together overlap instead of cutting each other off.
    /// </summary>
    public AudioSource playaudio;
    /// <summary>
    /// Clips handed to playmusic: buymp3 after a purchase and also when an enemy takes or gives
    /// money, atkmp3 and baojimp3 for the player's normal and critical hits, aidamp3 whenever the
    /// enemy deals damage, vatorymp3 on victory, taopaomp3 on any escape, xipaimp3 when cards are
    /// dealt and tapmap3 on event choices.
    /// </summary>
    public AudioClip foodmp3, equipmp3, tansuomp3, soulmp3, buymp3, atkmp3, xipaimp3, drinkmp3, taopaomp3, baojimp3, aidamp3, tapmap3, vatorymp3;


    #endregion


    #region 公用

    /// <summary>
    /// maingrp is the title screen; it is hidden when a game starts or loads and shown again by
    /// giveupnewgame and by the "返回" and "死亡" choices.
    /// </summary>
    public GameObject maingrp;
    /// <summary>
    /// showcundanggrp, stilnew and bukaiqi are always switched together: newgamesave shows them as
    /// the overwrite prompt when a save exists, and jianchinewgame or giveupnewgame hide them
    /// again.
    /// </summary>
    public GameObject startbtn, continuebtn, showcundanggrp, stilnew, bukaiqi;
    #endregion

    #region 装备
    /// <summary>
    /// Shown by opentujian in place of the bestiary while PlayerPrefs "tujian" is not 1; tujiansure
    /// plays the ad whose reward unlocks it.
    /// </summary>
    public GameObject tujiantip;
    /// <summary>
    /// equipm is the row prefab that updateequip instantiates under equiproot, one per equipment id
    /// on the current page.
    /// </summary>
    public GameObject equipgrp, equipm;
    public UITable equiproot;
    /// <summary>
    /// equipitemroot holds four fixed labels that updateequip rewrites with a material name and the
    /// amount owned; they are not destroyed between redraws.
    /// </summary>
    public UIGrid equipitemroot;
    /// <summary>
    /// Rows of the equipment table; each row is matched by "id" and carries '&amp;'-separated
    /// columns pro and proadd for stat gains and sucai, sucainum and sucaiadd for upgrade
    /// materials, plus lvmax.
    /// </summary>
    List<JsonData> equipolist = new List<JsonData>();
    /// <summary>
    /// Equipment the player owns, as {id, lv} entries; addequip creates an entry at lv 1 and raises
    /// lv on later upgrades.
    /// </summary>
    List<JsonData> equiplist = new List<JsonData>();
    /// <summary>
    /// Page of the equipment panel, kept between 1 and 4 by equipnext and equiplast; page p shows
    /// equipment ids 4p-3 to 4p.
    /// </summary>
    public int equippage = 1;//默认第一页,一页4个
    #endregion

    #region 食物
    public GameObject foodgrp, foodm;
    public UITable foodroot;
    /// <summary>
    /// Rows of the food table, matched by "id"; des and num are parallel '&amp;'-separated lists
    /// naming each effect and its amount, and buy and cansell drive the shop.
    /// </summary>
    List<JsonData> foodolist = new List<JsonData>();
    /// <summary>
    /// Food the player owns, as {id, num} entries merged by addfood and decremented by foodeat.
    /// </summary>
    List<JsonData> foodlist = new List<JsonData>();
    /// <summary>
    /// Page of the food panel, kept between 1 and 3 by foodnext and foodlast.
    /// </summary>
    public int foodpage = 1;//默认第一页,一页4个
    #endregion

    #region 商店
    /// <summary>
    /// Shop panel; updateshop rebuilds the rows under shoproot from shopm each time it opens or
    /// after a purchase.
    /// </summary>
    public GameObject shopgrp;
    public UITable shoproot;
    public GameObject shopm;
    #endregion


    #region 剧本
    /// <summary>
    /// Story panel; createjuben opens it and jubenxc fills jubenroot with one jubenm label per line
    /// of the row selected by jubenid.
    /// </summary>
    public GameObject jubengrp;
    public UIGrid jubenroot;
    public GameObject jubenm;
    /// <summary>
    /// Set false by jubenxc when it pauses after every ninth line, and set true by nextjuben to let
    /// the coroutine go on.
    /// </summary>
    private bool jubenstop;
    /// <summary>
    /// Selects the row of jubenolist that createjuben plays; closejuben, closebattle and the event
    /// code change it to move the story forward, and savedata stores it under "jubenid".
    /// </summary>
    public int jubenid = 13;
    /// <summary>
    /// Seconds between printed lines; jubenxc waits this plus one second, nextdayxc waits exactly
    /// this.
    /// </summary>
    public float jubendelay;
    public UILabel jubennextpage, jubenclose;
    /// <summary>
    /// Rows of the story table, matched by "id"; des holds the '&amp;'-separated lines and chose
    /// holds the '&amp;'-separated choice labels, or "无" when the story ends with a close button.
    /// </summary>
    List<JsonData> jubenolist = new List<JsonData>();
    /// <summary>
    /// Rows of the enemy table used by initenemy for battles and by upatetujian for the bestiary;
    /// the chapter column is an '&amp;'-separated list of chapters in which the enemy can appear at
    /// random.
    /// </summary>
    List<JsonData> enemyolist = new List<JsonData>();
    /// <summary>
    /// chosem is the choice-button prefab used both by showchose under choseroot and by
    /// showeventchose under eventchoseroot.
    /// </summary>
    public GameObject chosem;
    public UITable choseroot;
    #endregion

    #region 战斗
    public GameObject battlegrp;
    /// <summary>
    /// True while the player may act in battle; attack, taopao, tunshi and openchoseskill return at
    /// once while it is false, and only the end of enemyattack, a weishe skip or startbattle set it
    /// back to true.
    /// </summary>
    bool cantouch = true;
    //敌人信息栏
    public UILabel enemymsgnick, enemymsghp;
    //战斗信息栏
    public UIGrid enemymsgroot;
    /// <summary>
    /// Prefab for one log line; every battle message is a new instance of it under enemymsgroot.
    /// </summary>
    public GameObject enemymsgm;
    /// <summary>
    /// battleclose is the button shown when a battle ends, by victory, defeat or escape, while
    /// escape and attackbtn are hidden at the same moments.
    /// </summary>
    public UILabel battleclose;
    /// <summary>
    /// escape is also the label that shows the enemy's escape chance, rewritten by updatebattlemsg
    /// and after a failed taopao.
    /// </summary>
    public Transform escape,buhuo;
    public Transform attackbtn,skillbtn;
    /// <summary>
    /// Panel listing owned skills during battle, filled by openchoseskill with choseskillm rows
    /// under choseskillroot.
    /// </summary>
    public GameObject choseskillgrp;
    public UITable choseskillroot;
    public GameObject choseskillm;
    int fuhuo = 1;//复活次数
    string enemystatus="";
    string friendid="";
    List<JsonData> choseskillolist = new List<JsonData>();
    List<JsonData> choseskilllist = new List<JsonData>();
    /// <summary>
    /// Counted up by enemyattack, where round 1 is the only turn soul power 10 can fire.
    /// </summary>
    int round = 1;
    /// <summary>
    /// 战斗属性结构体1
    /// </summary>
    public struct Battlepro
    {
        /// <summary>
        /// 气力消耗减少
        /// </summary>
        public int qilicostreduce;
        /// <summary>
        /// 闪避上升
        /// </summary>
        public int huibiup;
        /// <summary>
        /// 攻击上升
        /// </summary>
        public int atkup;
        /// <summary>
        /// 暴击上升
        /// </summary>
        public int baojiup;
        /// <summary>
        /// 暴击伤害上升
        /// </summary>
        public int baoshangup;
        /// <summary>
        /// 防御上升
        /// </summary>
        public int defup;
        /// <summary>
        /// 失措
        /// </summary>
        public int shicong;
        /// <summary>
        /// 失明
        /// </summary>
        public int shiming;
        /// <summary>
        /// 中毒
        /// </summary>
        public int zhongdu;
        //最大暴击上限
        public int maxbaoji;
        //下次攻击
        public int nextatk;
        //异常状态
        public string status;
    }
    /// <summary>
    /// 战斗属性结构体2
    /// </summary>
    public struct Enemybattle
    {
        /// <summary>
        /// 闪避上升
        /// </summary>
        public int huibiup;
        /// <summary>
        /// 攻击上升
        /// </summary>
        public int atkup;
        /// <summary>
        /// 暴击上升
        /// </summary>
        public int baojiup;
        /// <summary>
        /// 暴击伤害上升
        /// </summary>
        public int baoshangup;
        /// <summary>
        /// 防御上升
        /// </summary>
        public int defup;
    }


    /// <summary>
    /// 敌人属性结构体
    /// </summary>
    public struct Enemypro
    {
        //名字
        public string nick;
        //当前血量
        public int hp, bhp;
        //当前攻击力
        public int batk, satk;
        //ID
        public int id;
        /// <summary>
        /// bdef and sdef add up to the enemy defence used in every damage roll; bdef comes from the
        /// table and sdef starts at 0 and only grows during a fight, for example enemy 12 adds 30%
        /// of bdef each turn.
        /// </summary>
        public int bdef, sdef;
        //自添属性
        public int efanshang, exixue, soul, escape;
        //剩余吞噬次数
        public int tunshi;
        //描述
        public string des;
        //技能
        public string skill;
        //掉落类型
        public string diaoluotype;
        //掉落范围
        public string diaoluo;
        //掉落物
        public int diaonick;
    }

    /// <summary>
    /// 装备加成结构体
    /// </summary>
    public struct Equipadd
    {
        /// <summary>
        /// Equipadd is filled only by calculatequip, where each field is the sum of lv × proadd
        /// over all owned equipment whose pro names that stat.
        /// </summary>
        public int eatk;
        public int edef;
        public int ehp;
        public int eqili;
        public int efanshang;
        /// <summary>
        /// ebaoji is a critical chance compared with Random.Range(0, 101) in attack and in the
        /// attacks of enemies 30, 21 and 36.
        /// </summary>
        public int ebaoji;
        public int exixue;
        public int eact;
        /// <summary>
        /// Any value above zero makes attack add the player's current act to the attack value; the
        /// amount itself is not used.
        /// </summary>
        public int edubo;
    }

    /// <summary>
    /// 我的属性结构体
    /// </summary>
    public struct Mypro
    {
        /// <summary>
        /// hp is current health, bhp the base maximum and ehp the equipment share; the shown and
        /// enforced maximum is always bhp + ehp.
        /// </summary>
        public int hp, bhp, ehp;
        /// <summary>
        /// Counted up by nextday; the first days also gate exploration loot, early story and main
        /// buttons.
        /// </summary>
        public int day;
        /// <summary>
        /// act is spent by actions (5 for forward, exploring, training and the casino, 3 for a
        /// chat) and refilled to bact + eact by nextday.
        /// </summary>
        public int act, bact, eact;
        /// <summary>
        /// Kept between 0 and 30 by updatemyproshow; nextday takes 3 and costs life when it runs
        /// out.
        /// </summary>
        public int food;
        /// <summary>
        /// qili and its maxima are restored by food effects and food 8, and quoted in skill
        /// descriptions.
        /// </summary>
        public int qili, eqili, bqili;
        /// <summary>
        /// Skill points, 100 at start, spent by skillup at cost + costadd × lv per level.
        /// </summary>
        public int skill;
        /// <summary>
        /// Base, equipment and extra attack; the label shows their sum, while the player's damage
        /// in attack and soulattack uses only batk + eatk.
        /// </summary>
        public int batk, eatk, satk;
        /// <summary>
        /// Defence parts summed in enemyattack and in the label; edef is refreshed from equipment
        /// by updatemyproshow.
        /// </summary>
        public int bdef, edef, sdef;
        public int ebaoji, sbaoji;
        public int efanshang, exixue;
        /// <summary>
        /// Soul points: gained from training, victories and equipment 10, and spent one at a time
        /// by souladd.
        /// </summary>
        public int soul;
        /// <summary>
        /// Steps left to the current destination, copied from the destination row by updatemudidi
        /// and lowered by one in showeventitem; savedata writes nothing while it is 0.
        /// </summary>
        public int distance;
        /// <summary>
        /// Held in the smallest unit; moneychange shows it with 100 to a 元 and 10 to a 毛, and
        /// updatemyproshow raises any negative value back to 0.
        /// </summary>
        public int money;
        /// <summary>
        /// Raised by one per chat; thresholds read elsewhere are 20 (player damage ×1.1), 50 and
        /// 300 (soul attack chance or certainty), 100 and 500 (its criticals), and 200 (one more
        /// found material).
        /// </summary>
        public int friend;
        /// <summary>
        /// Starts at 20; each lost battle takes 2 and hunger takes more in nextday, and once it is
        /// 0 or less nextday plays story 55 instead of the day summary.
        /// </summary>
        public int life;
        public int edubo;
        /// <summary>
        /// Battle conditions, "中毒" and "眩晕", each added at most once; initenemy replaces the list
        /// at the start of every fight.
        /// </summary>
        public List<string> status;
        /// <summary>
        /// Name of the destination, copied from the "nick" column of the row whose id equals the
        /// int field mudidi.
        /// </summary>
        public string mudidi;
    }

    /// <summary>
    /// Rebuilt from the enemy table by initenemy for every fight and read by battle methods until
    /// the next fight starts.
    /// </summary>
    Enemypro enemypro;
    #endregion

    #region 事件
    /// <summary>
    /// Side labels, all rewritten by updatemyproshow.
    /// </summary>
    public UILabel 血量, 天数, 行动力, 食物, 生命力, 灵能, 攻击, 防御, 所在地,目的地,钱;//右侧
    /// <summary>
    /// The ten main-menu buttons; updatemainbtn sets button i active when mainbtnlist[i] is true,
    /// and the list is saved under "mainbtn".
    /// </summary>
    public GameObject[] mainbtn;
    List<bool> mainbtnlist = new List<bool>();
    public GameObject eventgrp;
    public UIGrid eventroot;
    public UITable eventchoseroot;
    public GameObject eventclose, eventnextpage;
    /// <summary>
    /// Set false by nextdayxc when it pauses after every ninth line, and set true by nextevent.
    /// </summary>
    bool eventstop;
    /// <summary>
    /// Selects the row of eventchoseolist; nextday sets it to 0, which makes nextdayxc end with a
    /// close button rather than choices.
    /// </summary>
    public int eventid = 1;
    Mypro mypro;
    /// <summary>
    /// Counter appended to the screenshot file name so each press of A writes a new file.
    /// </summary>
    public int jietunum;
    /// <summary>
    /// Money offered by event 6, rolled in initevent and paid out by the "拿走" choice.
    /// </summary>
    int dianluomoney;
    /// <summary>
    /// Chapter 0 to 4, advanced by closejuben; it decides which enemies appear at random, how much
    /// loot exploration gives and how large the shop is.
    /// </summary>
    public int chapter;
    /// <summary>
    /// Id of the destination row; updatemudidi reads the name, explore count and distance from that
    /// row.
    /// </summary>
    public int mudidi;
    /// <summary>
    /// Set when enemy 62 is beaten; while false, the random event at destination 15 is always event
    /// 11.
    /// </summary>
    bool tongguanred;
    /// <summary>
    /// Halves shop prices; set by the discount ad and cleared by every nextday.
    /// </summary>
    bool isdazhe;
    /// <summary>
    /// Uses of tansuoqianjin left at this destination, reset from the row's "tansuo" column by
    /// updatemudidi.
    /// </summary>
    int tansuonum = 10;
    /// <summary>
    /// Uses of xiulian left, reset to 50 by updatemudidi whenever the destination row is found.
    /// </summary>
    int xiuliannum = 50;
    /// <summary>
    /// Bestiary panel; upatetujian fills tujianroot with a tujianm entry per enemy met.
    /// </summary>
    public GameObject tujiangrp;
    public UITable tujianroot;
    public GameObject tujianm;
    Battlepro battle;
    Battlepro enemybattle;
    public GameObject[] mapm;
    List<JsonData> eventchoseolist = new List<JsonData>();
    /// <summary>
    /// Ids of enemies met, each added once by initenemy; this list lives in the "back" file rather
    /// than "auto", so restoring a backup of "auto" does not touch it.
    /// </summary>
    List<int> tujianlist = new List<int>();
    List<JsonData> proolist = new List<JsonData>();
    List<JsonData> mapolist = new List<JsonData>(), maplist = new List<JsonData>(), arealist = new List<JsonData>();
    //列表数量
    public int walklg = 1;
    /// <summary>
    /// Rows of the soul table; id, maxlv, cost, costadd, num, numadd, des and an '&amp;'-separated
    /// parent list are read by souladd and updatesoul, and num + numadd × (lv - 1) is the effect
    /// value read by the battle and exploration code.
    /// </summary>
    List<JsonData> soulolist = new List<JsonData>();
    /// <summary>
    /// Souls the player has invested in, as {id, lv, soul} entries where soul is the progress
    /// toward the next level.
    /// </summary>
    List<JsonData> soullist = new List<JsonData>();
    /// <summary>
    /// Fixed soul buttons; each object's name must equal a soul's nick in the table for updatesoul
    /// to fill it in.
    /// </summary>
    public GameObject[] soulm;
    /// <summary>
    /// Soul selected in the soul panel; souladd upgrades this one.
    /// </summary>
    public int soulid = 1;
    public UILabel soulnick, souldes;
    public UITable soulroot;
    public GameObject soulgrp;
    /// <summary>
    /// Rows of the skill table, with atk, atkadd, qili, cost, costadd, lvmax and a des template.
    /// </summary>
    List<JsonData> skillolist = new List<JsonData>();
    /// <summary>
    /// Owned skills as {id, lv}, created and raised by addskill.
    /// </summary>
    List<JsonData> skilllist = new List<JsonData>();
    /// <summary>
    /// Page of the skill panel, kept between 1 and 3.
    /// </summary>
    int skillpage = 1;
    public GameObject skillm, skillgrp;
    public UITable skillroot;

    /// <summary>
    /// Rows listing friendship rewards; num is the friend value that lights a row in updatefriend.
    /// </summary>
    List<JsonData> friendolist = new List<JsonData>();

    public GameObject friendm, friendgrp;
    public UITable friendroot;
    /// <summary>
    /// Label of the chat button, rewritten with the current friend value.
    /// </summary>
    public UILabel friendbtn;
    public UITable chatroot;
    /// <summary>
    /// One-based row of chatolist that chat shows next; it is not saved, so every session begins at
    /// row 1.
    /// </summary>
    int chatid = 1;
    /// <summary>
    /// Chats used today; chat refuses at 5 and nextday resets it.
    /// </summary>
    int chatnum;

    /// <summary>
    /// Rows of chat lines; des is the text and a link of -1 makes chat jump to one of the reply
    /// rows.
    /// </summary>
    List<JsonData> chatolist = new List<JsonData>();
    /// <summary>
    /// Rows of the material table; nick is how equipment upgrade costs name a material, and buy and
    /// cansell feed the shop.
    /// </summary>
    List<JsonData> itemolist = new List<JsonData>();
    /// <summary>
    /// Materials owned, as {id, num} entries merged by additem.
    /// </summary>
    List<JsonData> itemlist = new List<JsonData>();
    /// <summary>
    /// Rows of the destination table, read by updatemudidi.
    /// </summary>
    List<JsonData> mudidiolist = new List<JsonData>();

    /// <summary>
    /// Prefab for the short messages created by tips under tiproot.
    /// </summary>
    public GameObject tipm;
    public Transform tiproot;
    /// <summary>
    /// Label with a TweenScale that shows what exploring or training produced; the tween is reset
    /// and replayed each time.
    /// </summary>
    public GameObject eventshow;
    public UITable eventshowroot;
    /// <summary>
    /// Card game panel: the player's and the dealer's five cards are paim instances under
    /// duchangmyroot and duchangenemyroot.
    /// </summary>
    public GameObject duchanggrp;
    public UIGrid duchangmyroot, duchangenemyroot;
    public GameObject paim;
    public UILabel duchangmsg, jiangchi;
    public GameObject duchangclose;
    public GameObject huanpai;
    /// <summary>
    /// Winnings cap; openduchang refuses entry once nowjiangchi reaches it.
    /// </summary>
    int maxjiangchi = 10000;
    /// <summary>
    /// Total paid out by the casino so far, increased by opencard on each win and saved under
    /// "nowjiangchi".
    /// </summary>
    int nowjiangchi;
    /// <summary>
    /// Current stake, 100 or 500 units, paid back twice over on a win.
    /// </summary>
    int duchangmoney = 100;
    public GameObject yiyuan, wuyuan;
    public GameObject opencardbtn;
    public UILabel duchangresult;
    public GameObject fapaibtn;
    #endregion

    /// <summary>
    /// Registers ad callbacks before initgame; the close callback checks both the scene id and the
    /// award flag, so a reward runs only for the ad that finished with award true.
    /// </summary>
    void Start()
    {
        Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        Together.TGSDK.PreloadAd();
        Together.TGSDK.AdCloseCallback = (scene, name, award) =>
        {
            if (scene == "YOUR_SHOP_DISCOUNT_SCENE_ID" && award)
            {
                advshopdazhe();
            }
            if (scene == "YOUR_GET_ITEM_SCENE_ID" && award)
            {
                advgetitem();
            }
            if (scene == "YOUR_REVIVE_SCENE_ID" && award)
            {
                restorebackup();
            }
            if (scene == "YOUR_BESTIARY_SCENE_ID" && award)
            {
                advtujian();
            }
        };
        Together.TGSDK.AdShowFailedCallback = (scene, name, error) =>
        {
            // A failed ad only shows its error text; no reward runs.
            tips(error);
        };

        initgame();
    }

    /// <summary>
    /// Pressing A saves a screenshot one folder above the working directory and counts up the
    /// suffix so the next press gets a new file.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            ScreenCapture.CaptureScreenshot("../截图" + jietunum + ".png");
            jietunum++;
            print("已截图");
        }
    }

    /// <summary>
    /// loadlist must run first, since every later method looks rows up in the table lists it fills.
    /// </summary>
    void initgame()
    {
        loadlist();
        continuebtn.SetActive(false);
        // Continue is offered only when the "auto" save file has a "mypro" key.
        if (ES3.KeyExists("mypro", "auto"))
        {
            continuebtn.SetActive(true);
        }
    }
    /// <summary>
    /// With no save, this starts straight away; with a save, it swaps the start buttons for the
    /// prompt whose buttons lead to jianchinewgame or giveupnewgame.
    /// </summary>
    public void newgamesave()//开始游戏
    {
        if (!ES3.KeyExists("mypro", "auto"))//根据是否可以继续游戏来判断进入new game还是弹窗
        {
            maingrp.SetActive(false);
            // Locks the bestiary again; it stays locked until the ad reward sets this key back to
            // 1.
            PlayerPrefs.SetInt("tujian", 0);
            // Ten flags, one per main button, with only index 4 on; updatemainbtn reads exactly
            // ten.
            for (int i = 0; i < 10; i++)//初始化按钮
            {
                if (i == 4)
                {
                    mainbtnlist.Add(true);
                    continue;
                }
                mainbtnlist.Add(false);
            }
            initmypro();//初始化存档
        }
        else
        {
            showcundanggrp.SetActive(true);
            stilnew.SetActive(true);
            bukaiqi.SetActive(true);
            startbtn.SetActive(false);
            continuebtn.SetActive(false);
        }
    }
    /// <summary>
    /// Starts over after the overwrite prompt: both save files are deleted and the story,
    /// destination, chapter and bestiary are reset before initmypro writes a fresh save.
    /// restorebackup also lands here at destination 1.
    /// </summary>
    public void jianchinewgame()//重新开始游戏
    {
        ES3.DeleteFile("auto");
        ES3.DeleteFile("back");
        maingrp.SetActive(false);
        PlayerPrefs.SetInt("tujian", 0);
        showcundanggrp.SetActive(false);
        stilnew.SetActive(false);
        bukaiqi.SetActive(false);
        startbtn.SetActive(true);
        continuebtn.SetActive(true);
        // Built anew here, so flags of an abandoned game do not carry over.
        mainbtnlist = new List<bool>();
        jubenid = 1;
        mudidi = 1;
        chapter = 0;
        tujianlist = new List<int>();
        for (int i = 0; i < 10; i++)//初始化按钮
        {
            if (i == 4)
            {
                mainbtnlist.Add(true);
                continue;
            }
            mainbtnlist.Add(false);
        }
        initmypro();//初始化存档
    }
    /// <summary>
    /// Backs out of the overwrite prompt and returns to the title buttons.
    /// </summary>
    public void giveupnewgame()
    {
        maingrp.SetActive(true);
        showcundanggrp.SetActive(false);
        stilnew.SetActive(false);
        bukaiqi.SetActive(false);
        startbtn.SetActive(true);
        continuebtn.SetActive(true);
    }
    /// <summary>
    /// Restores a saved game; every key read here is written by savedata or its helpers, so the
    /// "auto" file has to come from a full savedata for these loads to find their keys.
    /// </summary>
    public void loadsave()//继续游戏
    {
        maingrp.SetActive(false);
        tongguanred = ES3.Load<bool>("tongguanred", "auto");
        isdazhe = ES3.Load<bool>("isdazhe", "auto");
        nowjiangchi = ES3.Load<int>("nowjiangchi", "auto");
        chapter = ES3.Load<int>("chapter", "auto");
        mudidi = ES3.Load<int>("mudidi", "auto");
        jubenid = ES3.Load<int>("jubenid", "auto");
        // Runs before mypro is loaded, so the loads below replace every value it sets: the
        // destination name and distance inside mypro, tansuonum and xiuliannum.
        updatemudidi();
        mypro = ES3.Load<Mypro>("mypro", "auto");
        tansuonum = ES3.Load<int>("tansuonum", "auto");
        xiuliannum = ES3.Load<int>("xiuliannum", "auto");
        chatnum = ES3.Load<int>("chatnum", "auto");

        // Owned lists are stored as JSON strings, one per entry, by saveitem and its siblings;
        // each is parsed back into JsonData here.
        List<string> itemjsonlist = ES3.Load<List<string>>("itemlist", "auto");
        itemlist = new List<JsonData>();
        foreach (var item in itemjsonlist)
        {
            itemlist.Add(JsonMapper.ToObject(item));
        }

        List<string> foodjsonlist = ES3.Load<List<string>>("foodlist", "auto");
        foodlist = new List<JsonData>();
        foreach (var item in foodjsonlist)
        {
            foodlist.Add(JsonMapper.ToObject(item));
        }

        List<string> equipjsonlist = ES3.Load<List<string>>("equiplist", "auto");
        equiplist = new List<JsonData>();
        foreach (var item in equipjsonlist)
        {
            equiplist.Add(JsonMapper.ToObject(item));
        }

        List<string> souljsonlist = ES3.Load<List<string>>("soullist", "auto");
        soullist = new List<JsonData>();
        foreach (var item in souljsonlist)
        {
            soullist.Add(JsonMapper.ToObject(item));
        }

        List<string> skilljsonlist = ES3.Load<List<string>>("skilllist", "auto");
        skilllist = new List<JsonData>();
        foreach (var item in skilljsonlist)
        {
            skilllist.Add(JsonMapper.ToObject(item));
        }
        mainbtnlist = ES3.Load<List<bool>>("mainbtn", "auto");
        // Read from the "back" file, the only place savetujian writes.
        tujianlist = ES3.Load<List<int>>("tujianlist", "back");
        updatemainbtn();
        updatemyproshow();
    }
    /// <summary>
    /// Starting stats for a new game: hp 100/100, act 30/30, food 30, attack 10, defence 5, life 20
    /// and 100 skill points, with all qili values left at 0.
    /// </summary>
    void initmypro()//初始化存档和ui
    {
        mypro = new Mypro();
        mypro.hp = 100;
        mypro.bhp = 100;
        mypro.day = 0;
        mypro.act = 30;
        mypro.bact = 30;
        mypro.food = 30;
        mypro.batk = 10;
        mypro.skill = 100;
        mypro.bdef = 5;
        mypro.soul = 0;
        mypro.life = 20;
        mypro.money = 0;
        // Replaced right after by updatemudidi whenever a destination row matches mudidi.
        mypro.distance = 10;
        itemlist = new List<JsonData>();
        foodlist = new List<JsonData>();
        equiplist = new List<JsonData>();
        soullist = new List<JsonData>();
        skilllist = new List<JsonData>();
        updatemudidi();
        // Plays the story row selected by the current jubenid, which jianchinewgame sets to 1.
        createjuben();
        updatemainbtn();
        updatemyproshow();
        // Writes the fresh game to "auto" so Continue finds it next time.
        savedata();
    }
    /// <summary>
    /// Sums equipment bonuses: for each owned entry with lv 1 or more it finds the table row with
    /// the same id, splits pro and proadd on '&amp;' and adds lv × proadd[i] to the field named by
    /// pro[i]. For lv 3 with pro "攻击&amp;防御" and proadd "5&amp;2", eatk gains 15 and edef gains 6.
    /// Names not in the switch add nothing.
    /// </summary>
    Equipadd calculatequip()
    {
        Equipadd equipadd = new Equipadd();
        foreach (var item in equiplist)
        {
            // An entry below lv 1 gives no bonus.
            int lv = int.Parse(item["lv"].ToString());
            if (lv < 1)
            {
                continue;
            }
            foreach (var add in equipolist)
            {
                if (item["id"].ToString() == add["id"].ToString())
                {
                    string[] pro = add["pro"].ToString().Split('&');
                    string[] proadd = add["proadd"].ToString().Split('&');
                    for (int i = 0; i < pro.Length; i++)
                    {
                        int add2=lv*int.Parse(proadd[i]);
                        switch (pro[i])
                        {
                            case "血量":
                                equipadd.ehp += add2;
                                break;
                            case "攻击":
                                equipadd.eatk += add2;
                                break;
                            case "防御":
                                equipadd.edef += add2;
                                break;
                            case "行动力":
                                equipadd.eact += add2;
                                break;
                            case "反伤":
                                equipadd.efanshang += add2;
                                break;
                            case "暴击":
                                equipadd.ebaoji += add2;
                                break;
                            case "吸血":
                                equipadd.exixue += add2;
                                break;
                            case "附加行动力伤害":
                                equipadd.edubo += add2;
                                break;

                        }
                    }

                }
            }
        }
        return equipadd;
    }
    /// <summary>
    /// Copies name, explore count and distance from the row whose id equals mudidi and resets
    /// xiuliannum to 50; with no matching row nothing changes.
    /// </summary>
    void updatemudidi()
    {
        foreach (var item in mudidiolist)
        {
            if (int.Parse(item["id"].ToString()) == mudidi)
            {
                mypro.mudidi = item["nick"].ToString();
                tansuonum = int.Parse(item["tansuo"].ToString());
                xiuliannum = 50;
                mypro.distance = int.Parse(item["distance"].ToString());

            }
        }
    }
    /// <summary>
    /// Call after any change to stats or equipment: it copies fresh equipment bonuses into mypro,
    /// clamps hp to bhp + ehp, food to 0..30 and money to at least 0, then rewrites every side
    /// label.
    /// </summary>
    void updatemyproshow()//显示我的属性(我的属性和装备都改变时调用)
    {
        Equipadd equipNum = calculatequip();
        mypro.ehp = equipNum.ehp;
        mypro.eact = equipNum.eact;
        mypro.eatk = equipNum.eatk;
        mypro.edef = equipNum.edef;
        mypro.ebaoji = equipNum.ebaoji;
        mypro.exixue = equipNum.exixue;
        mypro.edubo = equipNum.edubo;
        // Clamping here is what keeps the food, healing and soul effects elsewhere within the
        // maximum, since those add freely.
        if (mypro.hp > mypro.bhp + equipNum.ehp)
        {
            mypro.hp = mypro.bhp + equipNum.ehp;
        }
        if (mypro.food > 30)
        {
            mypro.food = 30;
        }
        if (mypro.food < 0)
        {
            mypro.food = 0;
        }
        if (mypro.money < 0)
        {
            mypro.money = 0;
        }
        血量.text = "血量:" + mypro.hp + "/" + (mypro.bhp + equipNum.ehp);
        天数.text = "天数:" + mypro.day;
        行动力.text = "行动力:" + mypro.act + "/" + (mypro.bact + equipNum.eact);
        食物.text = "食物:" + mypro.food + "/30";
        生命力.text = "生命力:" + mypro.life + "/20";
        所在地.text = "目的地:" + mypro.mudidi;
        攻击.text = "攻击:" + (mypro.batk + equipNum.eatk + mypro.satk);
        防御.text = "防御:" + (mypro.bdef + mypro.edef + mypro.sdef);
        灵能.text = "灵能:" + mypro.soul;
        目的地.text = "距离:" + mypro.distance + "m";
        // Money is shown through moneychange, so the label reads in 元, 毛 and 分 rather than the raw
        // number.
        钱.text = moneychange(mypro.money);
        // In the first four days, running low on act starts the next day at once: at day 2 with
        // act 3, nextday raises day to 3 and refills act, and its own call back into this method
        // then finds act full and stops.
        if (mypro.day <= 4 && mypro.act <= 4)
        {
            nextday();
        }
    }
    /// <summary>
    /// Needs at least ten entries in both mainbtn and mainbtnlist; it indexes 0 to 9 directly.
    /// </summary>
    void updatemainbtn()
    {
        for (int i = 0; i < 10; i++)
        {
            mainbtn[i].SetActive(mainbtnlist[i]);
        }
    }
    /// <summary>
    /// Each call fills one list with the rows of the table named by the string, through the
    /// initlist helper.
    /// </summary>
    void loadlist()//初始化列表
    {
        initlist.loaditem("装备", equipolist);
        initlist.loaditem("食物", foodolist);
        initlist.loaditem("敌人", enemyolist);
        initlist.loaditem("技能", skillolist);
        initlist.loaditem("灵能", soulolist);
        initlist.loaditem("伙伴", friendolist);
        initlist.loaditem("聊天", chatolist);
        initlist.loaditem("素材", itemolist);
        initlist.loaditem("所在地", mudidiolist);
        initlist.loaditem("剧本", jubenolist);
        initlist.loaditem("事件", eventchoseolist);
    }
    /// <summary>
    /// Adds four materials at 20 each and five foods at 4 each; additem and addfood each save their
    /// list after every call.
    /// </summary>
    void mysucailist()//仓库素材
    {
        additem(1, 20);
        additem(2, 20);
        additem(8, 20);
        additem(6, 20);


        //初始食物
        addfood(1, 4);
        addfood(6, 4);
        addfood(7, 4);
        addfood(8, 4);
        addfood(12, 4);
    }

    /// <summary>
    /// Merges by id: an existing entry has num added to its count, otherwise a new {id, num} entry
    /// is appended. Adding 2 of id 1 to an entry holding 5 leaves 7. The item list is saved on
    /// every call.
    /// </summary>
    void additem(int id, int num)
    {
        int ld2 = 0;
        foreach (var item in itemlist)
        {
            if (item["id"].ToString() == id.ToString())//如果这种道具库存列表里存在,道具+1
            {
                int addnum = int.Parse(item["num"].ToString());
                addnum += num;
                item["num"] = addnum;
                ld2++;
            }
        }
        if (ld2 <= 0)//如果不存在,就新加这样道具
        {
            JsonData json = new JsonData();
            json["id"] = id;
            json["num"] = num;
            itemlist.Add(json);
        }
        saveitem();
    }
    /// <summary>
    /// Same merge as additem, applied to foodlist, followed by savefood.
    /// </summary>
    void addfood(int id, int num)//确定背包没改变,实在改变了再去写存档
    {
        int ld2 = 0;
        foreach (var item in foodlist)
        {
            if (item["id"].ToString() == id.ToString())
            {
                int addnum = int.Parse(item["num"].ToString());
                addnum += num;
                item["num"] = addnum;
                ld2++;
            }
        }
        if (ld2 <= 0)
        {
            JsonData json = new JsonData();
            json["id"] = id;
            json["num"] = num;
            foodlist.Add(json);
        }
        savefood();
    }
    /// <summary>
    /// Raises an owned equipment level or adds it at lv 1, then pays the materials for that step.
    /// Callers must check stock first, as equiplvup does, since nothing here stops counts going
    /// below zero.
    /// </summary>
    void addequip(int id)
    {
        bool ld = false;
        int currentlv = 0;
        // Each upgrade of equipment 10, including the first, grants 50 soul points.
        if (id == 10)
        {
            mypro.soul += 50;
        }
        foreach (var item in equiplist)
        {
            if (id.ToString() == item["id"].ToString())
            {
                currentlv = int.Parse(item["lv"].ToString());
                // currentlv keeps the level before this upgrade, and the material cost below is
                // based on it.
                item["lv"] = currentlv + 1;
                ld = true;
            }
        }
        if (!ld)
        {
            JsonData json = new JsonData();
            json["lv"] = 1;
            json["id"] = id;
            equiplist.Add(json);
        }
        foreach (var equipitem in equipolist)
        {
            int nowid = int.Parse(equipitem["id"].ToString());
            if (id == nowid)//如果升级的装备id等于当前装备表循环的id。减去升级材料
            {
                string[] sucai = equipitem["sucai"].ToString().Split('&');
                string[] sucaiadd = equipitem["sucaiadd"].ToString().Split('&');
                string[] sucainum = equipitem["sucainum"].ToString().Split('&');
                for (int i = 0; i < sucai.Length; i++)
                {
                    // Cost of each material is sucainum + sucaiadd × level before upgrade:
                    // sucainum 3 and sucaiadd 2 at lv 2 take 7 of that material.
                    int addnum = int.Parse(sucainum[i]) + int.Parse(sucaiadd[i]) * currentlv;
                    int x2 = 0;
                    foreach (var tablesulist in itemolist)
                    {
                        // Costs name materials by nick, so the material table gives the id and
                        // that id finds the owned entry.
                        if (tablesulist["nick"].ToString() == sucai[i].ToString())
                        {
                            int suid = int.Parse(tablesulist["id"].ToString());
                            foreach (var persistentsulist in itemlist)
                            {
                                int persistentsuid = int.Parse(persistentsulist["id"].ToString());
                                if (suid == persistentsuid)
                                {
                                    x2 = int.Parse(persistentsulist["num"].ToString());
                                    x2 -= addnum;
                                    persistentsulist["num"] = x2;
                                    // One success tip per material paid, so an upgrade with three
                                    // materials shows three tips.
                                    tips("升级成功", 1);
                                }
                            }
                        }
                    }
                }
            }
        }
        // Redraws and stat refresh come before the saves, so the panel shows the new level even if
        // a save is slow.
        updateequip();
        updatemyproshow();
        saveequip();
        saveitem();
    }
    public void openequip()
    {
        equipgrp.SetActive(true);
        updateequip();
    }
    /// <summary>
    /// Rebuilds the equipment page: four rows for ids 4(page - 1) + 1 to 4 × page, each showing
    /// level, the stat gain of the shown level and the next upgrade cost, plus the four material
    /// counts above them.
    /// </summary>
    void updateequip()
    {
        NGUITools.DestroyChildren(equiproot.transform);
        int[] havenum = new int[4];
        //输出空位或者不满足一页件数的位置
        for (int i = 0; i < 4; i++)
        {
            // Page 2 gives showid 5, 6, 7 and 8 for i 0 to 3.
            int showid = i + 1 + (equippage - 1) * 4;
            foreach (var item in itemolist)
            {
                int sid = int.Parse(item["id"].ToString());
                int nid = showid;
                if (equippage > 1)
                {
                    // The material labels use another offset: pages 1 and 2 both show materials 1
                    // to 4, page 3 shows 5 to 8 and page 4 shows 9 to 12.
                    nid = (i + 1) + ((equippage - 1) - 1) * 4;
                }
                if (nid == sid)
                {
                    string nick = item["nick"].ToString();
                    int havesunum = 0;
                    //拿到素材显示正确的持有量
                    foreach (var item2 in itemlist)
                    {
                        int sid2 = int.Parse(item2["id"].ToString());
                        if (sid == sid2)
                        {
                            havesunum = int.Parse(item2["num"].ToString());
                            havenum[i] = havesunum;
                            break;
                        }
                    }
                    // A material with no owned entry shows 0, since havesunum starts at 0.
                    equipitemroot.transform.GetChild(i).GetComponent<UILabel>().text = nick + ":" + havesunum;
                }
            }
            foreach (var item in equipolist)
            {
                int id = int.Parse(item["id"].ToString());
                if (showid == id)
                {
                    //读取形参,实例化
                    string nick = item["nick"].ToString();

                    string[] pro = item["pro"].ToString().Split('&');
                    string[] proadd = item["proadd"].ToString().Split('&');
                    string[] sucai = item["sucai"].ToString().Split('&');
                    string[] sucaiadd = item["sucaiadd"].ToString().Split('&');
                    string[] sucainum = item["sucainum"].ToString().Split('&');
                    int lvmax = int.Parse(item["lvmax"].ToString());
                    int currentlv = 0;
                    GameObject go2 = Instantiate(equipm, equiproot.transform);
                    go2.transform.GetChild(0).GetComponent<UILabel>().text = nick;
                    foreach (var persistentequiplist in equiplist)
                    {
                        int pequipid = int.Parse(persistentequiplist["id"].ToString());
                        if (id == pequipid)
                        {
                            currentlv = int.Parse(persistentequiplist["lv"].ToString());
                            break;
                        }
                    }
                    // An unowned item previews its level 1 gain and is greyed out; owned items
                    // preview the gain of their current level.
                    int addlv = currentlv;
                    if (currentlv == 0)
                    {
                        addlv = 1;
                        go2.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                        go2.transform.GetChild(1).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                    }
                    // At or above lvmax the title reads "lvmax" instead of the level number.
                    if (currentlv >= lvmax)
                    {
                        go2.transform.GetChild(0).GetComponent<UILabel>().text += "lvmax";
                    }
                    else
                    {
                        go2.transform.GetChild(0).GetComponent<UILabel>().text += "lv" + currentlv;
                    }
                    go2.transform.GetChild(1).GetComponent<UILabel>().text = "";
                    for (int i2 = 0; i2 < pro.Length; i2++)
                    {
                        go2.transform.GetChild(1).GetComponent<UILabel>().text += pro[i2] + "+" + int.Parse(proadd[i2]) * addlv + "  ";
                    }
                    go2.transform.GetChild(3).GetComponent<UILabel>().text = "";
                    for (int i3 = 0; i3 < sucai.Length; i3++)
                    {
                        // Same cost formula as addequip and equiplvup; each material shows grey
                        // ([B2B2B2]) when stock is short and white when it is enough.
                        int addnum = int.Parse(sucainum[i3]) + int.Parse(sucaiadd[i3]) * currentlv;
                        int x2 = 0;
                        foreach (var tablesulist in itemolist)
                        {
                            if (tablesulist["nick"].ToString() == sucai[i3].ToString())
                            {
                                int suid = int.Parse(tablesulist["id"].ToString());
                                foreach (var persistentsulist in itemlist)
                                {
                                    int persistentsuid = int.Parse(persistentsulist["id"].ToString());
                                    if (suid == persistentsuid)
                                    {
                                        x2 = int.Parse(persistentsulist["num"].ToString());
                                    }
                                }
                            }
                        }
                        if (x2 < addnum)
                        {
                            go2.transform.GetChild(3).GetComponent<UILabel>().text += "[B2B2B2]" + sucai[i3] + ":" + addnum + "   ";
                        }
                        else
                        {
                            go2.transform.GetChild(3).GetComponent<UILabel>().text += "[ffffff]" + sucai[i3] + ":" + addnum + "   ";

                        }
                    }
                    // The button's name carries the equipment id, which is how equiplvup learns
                    // what was clicked.
                    go2.transform.GetChild(2).name = id.ToString();
                    UIEventListener.Get(go2.transform.GetChild(2).gameObject).onClick = equiplvup;
                }
            }
        }
        equiproot.Reposition();
    }
    /// <summary>
    /// Upgrade button handler: it refuses at lvmax and on the first material that is short, and
    /// calls addequip only when every material in the row passed, counted in ld2.
    /// </summary>
    public void equiplvup(GameObject go)//升级
    {
        int id = int.Parse(go.name);//拿到点击目标的名字也就是道具 id
        int ld2 = 0;
        foreach (var item in equipolist)
        {
            int equipid = int.Parse(item["id"].ToString());
            if (id == equipid)//如果升级的装备id等于当前装备表循环的id，就拿到目标装备的材料表，升级次数表，最后进行确定
            {
                string[] sucai = item["sucai"].ToString().Split('&');
                string[] sucaiadd = item["sucaiadd"].ToString().Split('&');
                string[] sucainum = item["sucainum"].ToString().Split('&');
                int lvmax = int.Parse(item["lvmax"].ToString());
                int currentlv = 0;
                foreach (var item2 in equiplist)
                {
                    int id2 = int.Parse(item2["id"].ToString());
                    if (equipid == id2)
                    {
                        currentlv = int.Parse(item2["lv"].ToString());
                        break;
                    }
                }
                // A level at or over lvmax stops here with a tip, before any material is checked.
                if (currentlv >= lvmax)
                {
                    tips("已到达顶级");
                    return;
                }
                for (int i = 0; i < sucai.Length; i++)
                {
                    int addnum = int.Parse(sucainum[i]) + int.Parse(sucaiadd[i]) * currentlv;
                    int x2 = 0;
                    foreach (var tablesulist in itemolist)
                    {
                        if (tablesulist["nick"].ToString() == sucai[i].ToString())
                        {
                            int suid = int.Parse(tablesulist["id"].ToString());
                            foreach (var persistentsulist in itemlist)
                            {
                                int persistentsuid = int.Parse(persistentsulist["id"].ToString());
                                if (suid == persistentsuid)
                                {
                                    x2 = int.Parse(persistentsulist["num"].ToString());
                                }
                            }
                        }
                    }
                    // Stock is compared with the cost of the next step, the same number addequip
                    // will deduct.
                    if (x2 < addnum)
                    {
                        tips("材料不足");
                        return;
                    }
                    ld2++;
                }
            }
        }
        // ld2 stays 0 when the clicked id has no table row, so nothing happens in that case.
        if (ld2 >= 1)
        {
            addequip(id);
            playmusic(equipmp3);
            updateequip();
        }
    }
    /// <summary>
    /// Moves forward one page; past page 4 it stays on 4, shows a tip and skips the redraw.
    /// </summary>
    public void equipnext()
    {
        equippage++;
        if (equippage > 4)
        {
            equippage = 4;
            tips("最后一页");
        }
        else
        {
            updateequip();
        }
    }
    /// <summary>
    /// Moves back one page; below page 1 it stays on 1, shows a tip and skips the redraw.
    /// </summary>
    public void equiplast()
    {
        equippage--;
        if (equippage < 1)
        {
            equippage = 1;
            tips("第一页");
        }
        else
        {
            updateequip();
        }
    }
    public void openfood()
    {
        foodgrp.SetActive(true);
        updatefood();
    }
    /// <summary>
    /// Rebuilds the food page: four rows for ids 4(foodpage - 1) + 1 upward, each listing every
    /// effect with its amount and the count owned, greyed when none is owned.
    /// </summary>
    void updatefood()
    {
        NGUITools.DestroyChildren(foodroot.transform);
        for (int i = 0; i < 4; i++)
        {
            int showid = (i + 1) + (foodpage - 1) * 4;
            foreach (var item in foodolist)
            {
                int id = int.Parse(item["id"].ToString());
                if (showid == id)
                {
                    //读取形参,实例化
                    string nick = item["nick"].ToString();
                    string[] des = item["des"].ToString().Split('&');
                    string[] num = item["num"].ToString().Split('&');
                    GameObject go2 = Instantiate(foodm, foodroot.transform);
                    go2.transform.GetChild(0).GetComponent<UILabel>().text = nick;
                    int havenum = 0;
                    foreach (var item2 in foodlist)
                    {
                        int sid2 = int.Parse(item2["id"].ToString());
                        if (id == sid2)
                        {
                            havenum = int.Parse(item2["num"].ToString());
                            break;
                        }
                    }
                    go2.transform.GetChild(1).GetComponent<UILabel>().text = "";

                    for (int i2 = 0; i2 < des.Length; i2++)
                    {
                        go2.transform.GetChild(1).GetComponent<UILabel>().text += des[i2] + "+" + int.Parse(num[i2]) + "  ";
                    }
                    if (havenum == 0)
                    {

                        go2.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                        go2.transform.GetChild(1).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                        go2.transform.GetChild(3).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                    }
                    go2.transform.GetChild(3).GetComponent<UILabel>().text = "数量:" + havenum;
                    // The button carries the food id in its name for foodeat.
                    go2.transform.GetChild(2).name = showid.ToString();
                    UIEventListener.Get(go2.transform.GetChild(2).gameObject).onClick = foodeat;
                }
            }

        }
        foodroot.Reposition();
    }
    /// <summary>
    /// Eats one of the clicked food: it finds the table row, takes one from the owned entry and
    /// applies each effect in des with the matching num, then saves food and stats. Shortage at any
    /// point shows "食物不足" and stops before any change.
    /// </summary>
    public void foodeat(GameObject go)//食用
    {
        int id = int.Parse(go.name);//拿到点击目标的名字也就是道具 id
        int ld2 = 0;
        foreach (var item in foodolist)
        {
            int foodid = int.Parse(item["id"].ToString());
            if (id == foodid)//如果使用的食物id等于当前食物表循环的id，就拿到目标食物的效果表，开始使用食物给我的属性叠加效果
            {
                foreach (var item2 in foodlist)
                {
                    int id2 = int.Parse(item2["id"].ToString());
                    string[] des = item["des"].ToString().Split('&');
                    string[] num = item["num"].ToString().Split('&');
                    if (foodid == id2)
                    {
                        // ld2 holds the stock before eating, so the check further down passes for
                        // any food actually eaten.
                        ld2 = int.Parse(item2["num"].ToString());
                        if (ld2 >= 1)
                        {
                            item2["num"] = ld2 - 1;
                            for (int i2 = 0; i2 < des.Length; i2++)
                            {
                                // Food 8 never reaches the switch: it refills hp and qili to their
                                // maxima once per entry in its des list, and the amounts in its
                                // num list are not applied.
                                if (id == 8)
                                {
                                    mypro.hp = mypro.ehp + mypro.bhp;//刻意使喝吸血药水忽略血量上限
                                    mypro.qili = mypro.eqili + mypro.bqili;//刻意使喝耀感果忽略气力上限
                                }
                                else
                                {
                                    switch (des[i2])//确保使用食物给我的属性叠加效果后不能超出属性
                                    {
                                        case "血量":
                                            mypro.hp += int.Parse(num[i2]);
                                            if (mypro.hp > mypro.ehp + mypro.bhp)
                                            {
                                                mypro.hp = mypro.ehp + mypro.bhp;
                                            }
                                            tips("血量恢复:" + int.Parse(num[i2]), 1);
                                            break;
                                        case "气力":
                                            mypro.qili += int.Parse(num[i2]);
                                            if (mypro.qili > mypro.eqili + mypro.bqili)
                                            {
                                                mypro.qili = mypro.eqili + mypro.bqili;
                                            }
                                            break;
                                        case "食物":
                                            int x = mypro.food;
                                            mypro.food += int.Parse(num[i2]);
                                            // Soul 3 adds extra food when owned at lv 1 or more;
                                            // the pair of loops only picks the table row and owned
                                            // entry that both have id 3. With num 2, numadd 1 and
                                            // lv 2 the extra is 2 + 1 × 1 = 3.
                                            foreach (var soul in soulolist)
                                            {
                                                int id3 = int.Parse(soul["id"].ToString());
                                                int x2 = 0;
                                                int num2 = int.Parse(soul["num"].ToString());
                                                int numadd = int.Parse(soul["numadd"].ToString());
                                                foreach (var soul2 in soullist)
                                                {
                                                    int id4 = int.Parse(soul2["id"].ToString());
                                                    if (id4 == 3 && id3 == 3)
                                                    {
                                                        x2 = int.Parse(soul2["lv"].ToString());
                                                        if (x2 >= 1)
                                                        {
                                                            mypro.food += num2 + numadd * (x2 - 1);
                                                        }
                                                    }
                                                }
                                            }
                                            // The tip shows the gain before updatemyproshow clamps
                                            // food to 30, so it can report more than is kept.
                                            tips("食物恢复:" + (mypro.food - x), 1);
                                            break;
                                        case "行动力":
                                            if (mypro.act >= mypro.eact + mypro.bact)
                                            {
                                                // With act already full this continue moves on to
                                                // the next effect, so the act gain is dropped
                                                // entirely rather than clamped.
                                                continue;
                                            }
                                            mypro.act += int.Parse(num[i2]);
                                            if (mypro.act > mypro.eact + mypro.bact)
                                            {
                                                mypro.act = mypro.eact + mypro.bact;
                                            }
                                            break;
                                        case "攻击":
                                            mypro.batk += int.Parse(num[i2]);
                                            break;
                                        case "防御":
                                            mypro.bdef += int.Parse(num[i2]);
                                            break;
                                        case "任意属性":
                                            // Random.Range with ints excludes the upper bound, so
                                            // x4 is 1 to 4 and each of the four base stats is
                                            // equally likely.
                                            int x4 = Random.Range(1, 5);
                                            switch (x4)
                                            {
                                                case 1:
                                                    mypro.bhp += int.Parse(num[i2]);
                                                    tips("最大血量上升" + int.Parse(num[i2]), 1);
                                                    break;
                                                case 2:
                                                    mypro.bact += int.Parse(num[i2]);
                                                    tips("最大行动力上升" + int.Parse(num[i2]), 1);
                                                    break;
                                                case 3:
                                                    mypro.bdef += int.Parse(num[i2]);
                                                    tips("防御上升" + int.Parse(num[i2]), 1);
                                                    break;
                                                case 4:
                                                    mypro.batk += int.Parse(num[i2]);
                                                    tips("力量上升" + int.Parse(num[i2]), 1);
                                                    break;
                                            }
                                            break;
                                    }
                                }
                            }
                            // Redraw and stat refresh happen once per eaten food, after all of its
                            // effects.
                            updatefood();
                            updatemyproshow();
                        }
                        else
                        {
                            tips("食物不足");
                            return;
                        }
                    }
                }
            }
        }
        if (ld2 <= 0)
        {
            tips("食物不足");
            return;
        }
        // Foods 2, 3, 5, 6, 7 and 8 play the drink sound; every other food plays the eating sound.
        if (id == 2 || id == 3 || id == 5 || id == 6 || id == 7 || id == 8)
        {
            playmusic(drinkmp3);
        }
        else
        {
            playmusic(foodmp3);
        }
        savefood();
        savemypro();
    }
    /// <summary>
    /// Moves forward one page; past page 3 it stays on 3 and shows a tip.
    /// </summary>
    public void foodnext()
    {
        foodpage++;
        if (foodpage > 3)
        {
            foodpage = 3;
            tips("最后一页");
        }
        else
        {
            updatefood();
        }
    }
    /// <summary>
    /// Moves back one page; below page 1 it stays on 1 and shows a tip.
    /// </summary>
    public void foodlast()
    {
        foodpage--;
        if (foodpage < 1)
        {
            foodpage = 1;
            tips("第一页");
        }
        else
        {
            updatefood();
        }
    }
    public void openshop()
    {
        shopgrp.SetActive(true);
        updateshop();
    }
    /// <summary>
    /// Rebuilds the shop with the sellable foods and then the sellable materials, each with price
    /// and count owned. Only rows whose cansell is 1 count, in table order.
    /// </summary>
    public void updateshop()
    {
        NGUITools.DestroyChildren(shoproot.transform);
        // These locals hide the foodpage field; here they are caps on rows shown: 10 foods and 10
        // materials, or 1 food and 4 materials while chapter is 0 or 1.
        int foodpage = 10;
        int itempage = 10;
        int ld = 0;
        if (chapter <= 1)
        {
            foodpage = 1;
            itempage = 4;
        }
        foreach (var item in foodolist)
        {
            int id = int.Parse(item["id"].ToString());
            int sale = int.Parse(item["cansell"].ToString());
            if (sale != 1)
            {
                continue;
            }
            ld++;
            if (ld > foodpage)
            {
                break;
            }
            //读取形参,实例化
            string nick = item["nick"].ToString();
            GameObject go2 = Instantiate(shopm, shoproot.transform);
            int price = int.Parse(item["buy"].ToString());
            if (isdazhe)
            {
                // price / 2 is integer division, so an odd price rounds down: 15 becomes 7.
                price = Mathf.FloorToInt(price / 2);
            }
            go2.transform.GetChild(0).GetComponent<UILabel>().text = nick;
            go2.transform.GetChild(3).GetComponent<UILabel>().text = "售价:" + moneychange(price);
            int x2 = 0;
            foreach (var item2 in foodlist)
            {
                int id2 = int.Parse(item2["id"].ToString());
                if (id == id2)
                {
                    x2 = int.Parse(item2["num"].ToString());
                    break;
                }
            }
            if (x2 == 0)
            {
                go2.transform.GetChild(1).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
            }
            go2.transform.GetChild(1).GetComponent<UILabel>().text = "已有:" + x2;
            go2.transform.GetChild(2).name = id.ToString();
            // The button's name carries the id, read back by buyfood.
            UIEventListener.Get(go2.transform.GetChild(2).gameObject).onClick = buyfood;
        }
        ld = 0;
        foreach (var item in itemolist)
        {
            int id = int.Parse(item["id"].ToString());
            int sale = int.Parse(item["cansell"].ToString());
            if (sale != 1)
            {
                continue;
            }
            ld++;
            if (ld > itempage)
            {
                break;
            }
            //读取形参,实例化
            string nick = item["nick"].ToString();
            GameObject go2 = Instantiate(shopm, shoproot.transform);
            int price = int.Parse(item["buy"].ToString());
            if (isdazhe)
            {
                price = Mathf.FloorToInt(price / 2);
            }
            go2.transform.GetChild(0).GetComponent<UILabel>().text = nick;
            go2.transform.GetChild(3).GetComponent<UILabel>().text = "售价:" + moneychange(price);
            int x2 = 0;
            foreach (var item2 in itemlist)
            {
                int id2 = int.Parse(item2["id"].ToString());
                if (id == id2)
                {
                    x2 = int.Parse(item2["num"].ToString());
                    break;
                }
            }
            if (x2 == 0)
            {
                go2.transform.GetChild(1).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
            }
            go2.transform.GetChild(1).GetComponent<UILabel>().text = "已有:" + x2;
            go2.transform.GetChild(2).name = id.ToString();
            // Material rows use buyitem instead, which adds to itemlist.
            UIEventListener.Get(go2.transform.GetChild(2).gameObject).onClick = buyitem;
        }
        shoproot.Reposition();
    }
    /// <summary>
    /// Buys one of the clicked food at the shown price, halved while the discount is active; with
    /// too little money it shows a tip and returns before any save.
    /// </summary>
    void buyfood(GameObject go)
    {
        int id = int.Parse(go.name);//拿到点击目标的名字也就是道具 id
        foreach (var item in foodolist)
        {
            int foodid = int.Parse(item["id"].ToString());
            if (id == foodid)//如果购买的食物id等于当前食物表循环的id，就拿到目标食物的售价
            {
                int cost = int.Parse(item["buy"].ToString());
                if (isdazhe)
                {
                    cost = Mathf.FloorToInt(cost / 2);
                }
                // The check is against the same halved price that is shown in the shop.
                if (mypro.money >= cost)
                {
                    mypro.money -= cost;
                    addfood(id, 1);
                    updateshop();
                    updatemyproshow();
                    tips("购买成功", 1);
                    break;
                }
                else
                {
                    tips("金钱不足");
                    return;
                }
            }
        }
        savefood();
        savemypro();
        playmusic(buymp3);
    }
    /// <summary>
    /// Same purchase flow as buyfood, for materials: the halved price when discounted, one unit
    /// through additem, then a shop and stat refresh.
    /// </summary>
    void buyitem(GameObject go)
    {
        int id = int.Parse(go.name);//拿到点击目标的名字也就是道具 id
        foreach (var item in itemolist)
        {
            int foodid = int.Parse(item["id"].ToString());
            if (id == foodid)//如果目标id等于当前素材表循环的id，就拿到素材的售价表，开始计算 
            {
                int cost = int.Parse(item["buy"].ToString());
                if (isdazhe)
                {
                    cost = Mathf.FloorToInt(cost / 2);
                }
                if (mypro.money >= cost)
                {
                    mypro.money -= cost;
                    additem(id, 1);
                    updateshop();
                    updatemyproshow();
                    tips("购买成功", 1);
                    break;
                }
                else
                {
                    tips("金钱不足");
                    return;
                }
            }
        }
        saveitem();
        savemypro();
        playmusic(buymp3);
    }
    public void opensoul()
    {
        soulgrp.SetActive(true);
        updatesoul();
    }
    /// <summary>
    /// Refreshes the fixed soul buttons: level text, a progress slider and a selection marker, and
    /// fills the name and description labels for the selected soul. The description replaces the
    /// word num with num + numadd × lv.
    /// </summary>
    void updatesoul()
    {
        foreach (var item in soulm)
        {
            // Click handlers are set again on every refresh; UIEventListener.Get returns the same
            // listener, so the assignment replaces rather than adds.
            UIEventListener.Get(item).onClick = chosesoul;
            foreach (var item2 in soulolist)
            {
                string nick = item2["nick"].ToString();
                int id = int.Parse(item2["id"].ToString());
                if (item.name == nick)
                {
                    int currentsoul = 0;
                    int currentlv = 0;
                    int maxlv = int.Parse(item2["maxlv"].ToString());
                    int cost = int.Parse(item2["cost"].ToString());
                    int costadd = int.Parse(item2["costadd"].ToString());
                    int num = int.Parse(item2["num"].ToString());
                    int numadd = int.Parse(item2["numadd"].ToString());
                    foreach (var item3 in soullist)
                    {
                        int id2 = int.Parse(item3["id"].ToString());
                        if (id == id2)
                        {
                            currentlv = int.Parse(item3["lv"].ToString());
                            currentsoul = int.Parse(item3["soul"].ToString());
                        }
                    }
                    // Points needed for the next level are cost + lv × costadd; with cost 3,
                    // costadd 2, lv 1 and 2 points stored, the slider shows 2 / 5 = 0.4.
                    int currentcost = cost + currentlv * costadd;
                    if (currentlv >= maxlv)
                    {
                        // At max level the cost of the last step is used, so the stored points
                        // keep the bar full.
                        currentcost = cost + (currentlv - 1) * costadd;
                    }
                    item.transform.GetChild(0).GetComponent<UILabel>().text = nick + "lv" + currentlv + "/" + maxlv;
                    item.transform.GetChild(1).GetComponent<UISlider>().value = 1f * currentsoul / currentcost;
                    if (soulid == id)
                    {
                        soulnick.text = nick + "lv" + currentlv + "/" + maxlv;
                        string newdes = item2["des"].ToString().Replace("num", (num + numadd * currentlv).ToString());
                        souldes.text = newdes;
                    }
                    // The id goes into child 0's name so chosesoul and the marker check below can
                    // read it.
                    item.transform.GetChild(0).name = id.ToString();
                }
            }
            if (soulid == int.Parse(item.transform.GetChild(0).name))
            {
                item.transform.GetChild(2).GetComponent<UI2DSprite>().enabled = true;
            }
            else
            {
                item.transform.GetChild(2).GetComponent<UI2DSprite>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Selects the clicked soul and refreshes the panel so its name, description and marker update.
    /// </summary>
    void chosesoul(GameObject go)
    {
        soulid = int.Parse(go.transform.GetChild(0).name);
        updatesoul();
    }
    /// <summary>
    /// Puts one soul point into the selected soul. It refuses at max level, with no soul points, or
    /// when a required parent soul is owned but below its own maxlv; any soul other than id 1 also
    /// needs at least one parent owned.
    /// </summary>
    public void souladd()//升级
    {
        foreach (var item in soulolist)
        {
            int id = int.Parse(item["id"].ToString());
            if (soulid == id)
            {
                //需要灵能
                int currentsoul = 0;
                //当前等级
                int currentlv = 0;
                //最大等级
                int maxlv = int.Parse(item["maxlv"].ToString());
                //灵能消耗
                int cost = int.Parse(item["cost"].ToString());
                //灵能消耗增加
                int costadd = int.Parse(item["costadd"].ToString());
                //触发几率
                int num = int.Parse(item["num"].ToString());
                //触发几率增加
                int numadd = int.Parse(item["numadd"].ToString());
                //父技能
                string[] parent = item["parent"].ToString().Split('&');
                foreach (var item2 in soullist)
                {
                    int id2 = int.Parse(item2["id"].ToString());
                    if (id == id2)
                    {
                        currentlv = int.Parse(item2["lv"].ToString());
                        currentsoul = int.Parse(item2["soul"].ToString());
                    }
                }
                int currentcost = cost + currentlv * costadd;
                if (currentlv >= maxlv)
                {
                    tips("已达到最高");
                    return;
                }
                if (mypro.soul < 1)
                {
                    tips("灵能不足");
                    return;
                }
                bool haveparent = false;
                // Parents not yet in soullist are skipped here; only the haveparent flag then
                // decides whether at least one was owned.
                for (int i = 0; i < parent.Length; i++)
                {
                    int parentid = int.Parse(parent[i].ToString());
                    int maxlevel = 0;
                    foreach (var item3 in soulolist)
                    {
                        if (int.Parse(item3["id"].ToString()) == parentid)
                        {
                            maxlevel = int.Parse(item3["maxlv"].ToString());
                        }
                    }
                    foreach (var item2 in soullist)
                    {
                        int id2 = int.Parse(item2["id"].ToString());

                        if (parentid == id2)
                        {
                            haveparent = true;
                            if (int.Parse(item2["lv"].ToString()) < maxlevel)
                            {
                                tips("前置灵能不足");
                                return;
                            }
                        }

                    }
                }
                if (id != 1 && !haveparent)
                {
                    tips("前置灵能不足");
                    return;
                }
                mypro.soul -= 1;
                currentsoul += 1;
                // Reaching the cost levels up and clears progress: with cost 3, costadd 2, lv 1
                // and 4 points, one more point makes 5, which meets the cost of 5, so lv becomes 2
                // and the points go to 0. The final step sets lv to maxlv and keeps the points.
                if (currentsoul >= currentcost)
                {

                    if (currentlv + 1 >= maxlv)
                    {
                        currentlv = maxlv;
                    }
                    else
                    {
                        currentlv += 1;
                        currentsoul = 0;
                    }

                }

                bool haveid = false;
                foreach (var item2 in soullist)
                {
                    int id2 = int.Parse(item2["id"].ToString());
                    if (soulid == id2)
                    {
                        item2["lv"] = currentlv;
                        item2["soul"] = currentsoul;
                        haveid = true;
                    }
                }
                // A soul invested in for the first time is stored at lv 0 with 1 point.
                if (!haveid)
                {
                    JsonData json = new JsonData();
                    json["id"] = soulid;
                    json["lv"] = 0;
                    json["soul"] = 1;
                    soullist.Add(json);
                }
                tips("奇怪的感觉提升了", 1);
                updatesoul();
                updatemyproshow();
                break;
            }
        }
        savesoul();
        savemypro();
    }
    public void openskill()
    {
        skillgrp.SetActive(true);
        updateskill();
    }

    /// <summary>
    /// Rebuilds the skill page of four ids from 4(skillpage - 1) + 1, filling the des template:
    /// "atk" becomes atk + atkadd × lv and "qili" becomes qili.
    /// </summary>
    void updateskill()
    {
        NGUITools.DestroyChildren(skillroot.transform);
        for (int i = 0; i < 4; i++)
        {
            int showid = (i + 1) + (skillpage - 1) * 4;
            foreach (var item in skillolist)
            {
                int id = int.Parse(item["id"].ToString());
                if (showid == id)
                {
                    //读取形参,实例化
                    string nick = item["nick"].ToString();
                    string des = item["des"].ToString();
                    int atk = int.Parse(item["atk"].ToString());
                    int qili = int.Parse(item["qili"].ToString());
                    int atkadd = int.Parse(item["atkadd"].ToString());
                    int cost = int.Parse(item["cost"].ToString());
                    int costadd = int.Parse(item["costadd"].ToString());
                    int lvmax = int.Parse(item["lvmax"].ToString());
                    int lv = 0;
                    GameObject go2 = Instantiate(skillm, skillroot.transform);
                    foreach (var item2 in skilllist)
                    {
                        if (int.Parse(item2["id"].ToString()) == id)
                        {
                            lv = int.Parse(item2["lv"].ToString());
                        }
                    }
                    if (lv <= 0)
                    {
                        go2.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                        go2.transform.GetChild(3).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                    }
                    // Cost of the next level grows with the current one: cost + costadd × lv.
                    int nowcost = cost + costadd * lv;
                    go2.transform.GetChild(0).GetComponent<UILabel>().text = nick + "lv" + lv;
                    if (lv >= lvmax)
                    {
                        go2.transform.GetChild(0).GetComponent<UILabel>().text = nick + "lvmax";
                    }
                    go2.transform.GetChild(1).GetComponent<UILabel>().text = "技能点:" + nowcost;
                    des = des.Replace("atk", (atk + atkadd * lv).ToString());
                    des = des.Replace("qili", qili.ToString());
                    go2.transform.GetChild(3).GetComponent<UILabel>().text = des;
                    // Only affordable rows get a click handler; unaffordable rows grey the cost
                    // and ignore clicks.
                    if (nowcost <= mypro.skill)
                    {
                        go2.transform.GetChild(2).name = showid.ToString();
                        UIEventListener.Get(go2.transform.GetChild(2).gameObject).onClick = skillup;
                    }
                    else
                    {
                        go2.transform.GetChild(1).GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
                    }
                }
            }

        }
        skillroot.Reposition();
    }
    /// <summary>
    /// Trains the clicked skill one level if it is below lvmax and the player has enough points,
    /// then refreshes and saves.
    /// </summary>
    void skillup(GameObject go)
    {
        int id = int.Parse(go.name);//拿到点击目标的名字也就是技能 id
        foreach (var item in skillolist)
        {
            int sid = int.Parse(item["id"].ToString());
            if (id == sid)//如果技能id等于当前技能表循环的id，就拿到目标技能的消耗，开始修炼
            {
                int lv = 0;
                int cost = int.Parse(item["cost"].ToString());
                int costadd = int.Parse(item["costadd"].ToString());
                int lvmax = int.Parse(item["lvmax"].ToString());
                foreach (var item2 in skilllist)
                {
                    if (int.Parse(item2["id"].ToString()) == id)
                    {
                        lv = int.Parse(item2["lv"].ToString());
                    }
                }
                if (lv >= lvmax)
                {
                    tips("已到达巅峰");
                    return;
                }
                int nowcost = cost + costadd * lv;
                if (mypro.skill >= nowcost)
                {
                    mypro.skill -= nowcost;
                    addskill(id);
                    updateskill();
                    updatemyproshow();
                    saveskill();
                    savemypro();
                    tips("修炼成功", 1);
                    return;
                }
                else
                {
                    tips("技能点不足");
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Training costs 5 act and one of the uses left at this destination, then rolls
    /// Random.Range(1, 101), which yields 1 to 100: 1 or 2 gives nothing, 3 to 52 give 1 soul
    /// point, 53 to 82 give 2, 83 to 97 give 3 and 98 to 100 open event 1 or 9.
    /// </summary>
    public void xiulian()
    {
        if (xiuliannum <= 0)
        {
            tips("被奇怪感觉填满了");
            return;
        }
        if (mypro.act >= 5)
        {
            mypro.act -= 5;
        }
        else
        {
            tips("行动力不足");
            return;
        }
        xiuliannum--;
        int ld2 = Random.Range(1, 101);
        if (ld2 < 3)
        {
            eventshow.GetComponent<UILabel>().text = "什么都没得到";
        }
        if (ld2 >= 3 && ld2 < 53)//50%
        {
            mypro.soul += 1;
            eventshow.GetComponent<UILabel>().text = "修炼小成功+1";
        }
        if (ld2 < 83 && ld2 >= 53)//30
        {
            mypro.soul += 2;
            eventshow.GetComponent<UILabel>().text = "修炼成功+2";
        }
        if (ld2 < 98 && ld2 >= 83)//15
        {
            mypro.soul += 3;
            eventshow.GetComponent<UILabel>().text = "修炼大成功+3";
        }
        if (ld2 < 101 && ld2 >= 98)//3
        {
            // The event id is picked with equal odds from these two.
            int[] eventlist = { 1, 9 };
            eventid = eventlist[Random.Range(0, eventlist.Length)];
            initevent();
        }
        updatemyproshow();
        eventshow.GetComponent<TweenScale>().ResetToBeginning();
        eventshow.GetComponent<TweenScale>().PlayForward();
        savemypro();
    }
    void updateeventshowroot()
    {
    }
    /// <summary>
    /// Moves forward one page; past page 3 it stays on 3 and shows a tip.
    /// </summary>
    public void skillnext()
    {
        skillpage++;
        if (skillpage > 3)
        {
            skillpage = 3;
            tips("最后一页");
        }
        else
        {
            updateskill();
        }
    }
    /// <summary>
    /// Moves back one page; below page 1 it stays on 1 and shows a tip.
    /// </summary>
    public void skilllast()
    {
        skillpage--;
        if (skillpage < 1)
        {
            skillpage = 1;
            tips("第一页");
        }
        else
        {
            updateskill();
        }
    }

    public void openfriend()
    {
        friendgrp.SetActive(true);
        updatefriend();
    }
    /// <summary>
    /// Lists every friendship reward, grey until the friend value reaches its threshold, and shows
    /// the current value on the chat button.
    /// </summary>
    void updatefriend()
    {
        NGUITools.DestroyChildren(friendroot.transform);

        foreach (var item in friendolist)
        {
            GameObject go = Instantiate(friendm, friendroot.transform);
            int num = int.Parse(item["num"].ToString());
            if (mypro.friend < num)
            {
                go.transform.GetComponent<UILabel>().color = new Color32(178, 178, 178, 255);
            }
            go.transform.GetComponent<UILabel>().text = "好感度" + num + ":" + item["des"].ToString();
        }
        friendroot.Reposition();
        friendbtn.text = "聊天 好感度" + mypro.friend;
    }
    /// <summary>
    /// Each chat costs 3 act, is limited to 5 a day and raises friend by 1; the line shown is row
    /// chatid - 1 of chatolist.
    /// </summary>
    public void chat()//聊天
    {
        if (mypro.act >= 3)
        {
            if (chatnum >= 5)
            {
                tips("一天最多聊天5次");
                return;
            }
            chatnum++;
            mypro.act -= 3;
        }
        else
        {
            tips("行动力不足");
            return;
        }
        mypro.friend++;
        GameObject go = Instantiate(friendm, chatroot.transform);
        int[] myreply = { 1, 6, 10, 14, 19, 26, 30 };
        go.GetComponent<UILabel>().text = chatolist[chatid - 1]["des"].ToString();
        // A row with link -1 jumps to one of the fixed reply rows; any other row moves on to the
        // next row.
        if (int.Parse(chatolist[chatid - 1]["link"].ToString()) == -1)
        {
            chatid = myreply[Random.RandomRange(0, myreply.Length)];
        }
        else
        {
            chatid++;
        }
        chatroot.Reposition();
        // From the eighth line on, the view scrolls 62 units per line over 7, for example 124
        // units when there are 10 lines.
        if (chatroot.transform.childCount >= 8)
        {
            chatroot.transform.parent.GetComponent<UIScrollView>().Scroll(-62 * (chatroot.transform.childCount - 8));
            chatroot.transform.parent.GetComponent<UIScrollView>().UpdatePosition();
        }
        updatemyproshow();
        updatefriend();
        savechat();
        savemypro();
    }
    /// <summary>
    /// One step toward the destination: 5 act and one unit of distance. At 0 the next story row
    /// plays, without a save. Fixed distances at certain chapter and destination pairs start story
    /// or an event; any other step explores through tansuo.
    /// </summary>
    public void showeventitem()
    {
        if (mypro.act >= 5)
        {
            mypro.act -= 5;//行动力减
        }
        else
        {
            tips("行动力不足");
            return;
        }
        mypro.distance -= 1;
        if (mypro.distance <= 0)
        {
            // Arriving plays the row after the current jubenid, so each destination's story sits
            // one row after the one that led there.
            jubenid += 1;
            createjuben();
            return;
        }
        // Saved before the checks below, so the lower act and distance are kept even when story
        // takes over.
        savemypro();
        if (chapter == 0)
        {
            tansuo();
        }
        if (chapter == 1)
        {
            if (mudidi == 2)
            {
                // Distances count down, so a trip from 36 reaches 35 on the next step and plays
                // story 7, then story 8 at 20.
                if (mypro.distance == 35)
                {
                    jubenid = 7;
                    createjuben();
                    return;
                }
                else if (mypro.distance == 20)
                {
                    jubenid = 8;
                    createjuben();
                    return;
                }
                tansuo();
            }
            if (mudidi == 3)
            {
                tansuo();
            }
            if (mudidi == 4)
            {
                if (mypro.distance == 30)
                {
                    jubenid = 12;
                    createjuben();
                    return;
                }
                tansuo();
            }
            if (mudidi == 5)
            {
                if (mypro.distance == 15)
                {
                    jubenid = 14;
                    createjuben();
                    return;
                }
                tansuo();
            }
        }
        if (chapter == 2)
        {
            tansuo();
        }
        if (chapter == 3)
        {
            if (mudidi == 10)
            {
                if (mypro.distance == 100)
                {
                    // At destination 10 of chapter 3, reaching distance 100 opens event 10 rather
                    // than story.
                    eventid = 10;
                    initevent();
                    return;
                }
                tansuo();
                return;
            }
            tansuo();
        }
        if (chapter == 4)
        {
            tansuo();
        }
    }
    /// <summary>
    /// Explores without moving: 5 act and one of the uses left at this destination, with a tip once
    /// they are gone.
    /// </summary>
    public void tansuoqianjin()
    {
        if (tansuonum <= 0)
        {
            tips("已经没东西了");
            return;
        }
        if (mypro.act >= 5)
        {
            mypro.act -= 5;//行动力减
            tansuonum--;
            tansuo();
        }
        else
        {
            tips("行动力不足");
            return;
        }
    }
    /// <summary>
    /// Rolls 1 to 100 and picks an outcome: 1-10 a special encounter, 11-50 materials, 51-65 food,
    /// 66-95 a random enemy and 96-100 a random event. It then saves food, materials, souls, stats
    /// and tansuonum and replays the result label.
    /// </summary>
    void tansuo()//探索
    {
        playmusic(tansuomp3);
        int ld2 = Random.Range(1, 101);//获得1-100的数字
        if (mypro.day <= 5)//前5天,稳定获得新手素材
        {
            // In the first five days the roll is 11 to 64, so only materials or food can come up.
            ld2 = Random.Range(11, 65);
        }
        if (ld2 <= 10)
        {
            // Special encounters split evenly: money, event 12 or a random enemy.
            int ld4 = Random.Range(0, 3);
            if (ld4 == 0)//遇到流浪汉 流浪汉必定出现，如果玩家有灵能，那么获得对应灵能级别的额外金钱
            {
                // Money is 1 to 5 times chapter + 1, so a roll of 4 in chapter 2 gives 12.
                int money = Random.Range(1, 6) * (chapter + 1);
                mypro.money += money;
                int x3 = 0;

                foreach (var item in soulolist)
                {
                    int id = int.Parse(item["id"].ToString());
                    int x = 0;
                    int num = int.Parse(item["num"].ToString());
                    int numadd = int.Parse(item["numadd"].ToString());
                    foreach (var item2 in soullist)
                    {

                        if (int.Parse(item2["id"].ToString()) == 6 && id == 6)
                        {
                            x = int.Parse(item2["lv"].ToString());
                            if (x >= 1)
                            {
                                // Soul 6 at lv 1 or more adds a fixed num + numadd × (lv - 1) to
                                // this money.
                                x3 = num + numadd * (x - 1);
                            }

                        }

                    }
                }
                eventshow.GetComponent<UILabel>().text = "获得" + moneychange(money);
                if (x3 != 0)
                {
                    mypro.money += x3;
                    eventshow.GetComponent<UILabel>().text += "触发灵能,额外获得" + moneychange(x3);
                }
                updatemyproshow();
            }
            else if (ld4 == 1)//遇到小偷
            {
                eventid = 12;
                initevent();
            }
            else//遇到妖兽
            {
                initenemy(0);
            }
        }
        else if (ld2 <= 50 && ld2 > 10)//40%概率找到素材
        {
            int x;
            if (chapter <= 1)
            {
                // Material id 1 or 2 in chapters 0 and 1, and 1 to 4 later.
                x = Random.Range(1, 3);//获得1-2 素材
            }
            else
            {
                x = Random.Range(1, 5);//获得1-4 素材
            }

            string nick = "";
            foreach (var item in itemolist)
            {
                if (item["id"].ToString() == x.ToString())
                {
                    nick = item["nick"].ToString();
                }
            }
            int num = 0;
            // Amount by chapter: 1 or 2 in chapters 0, 2 and 3, and 2 or 3 in chapters 1 and 4.
            if (chapter == 0)
            {
                num = Random.Range(1, 3);
            }
            if (chapter == 1)
            {
                num = Random.Range(2, 4);
            }
            if (chapter == 2)
            {
                num = Random.Range(1, 3);
            }
            if (chapter == 3)
            {
                num = Random.Range(1, 3);
            }
            if (chapter == 4)
            {
                num = Random.Range(2, 4);
            }
            bool islingneng = false;
            foreach (var item in soulolist)
            {
                int id = int.Parse(item["id"].ToString());
                int x2 = 0;
                int num2 = int.Parse(item["num"].ToString());
                int numadd = int.Parse(item["numadd"].ToString());
                foreach (var item2 in soullist)
                {
                    if (int.Parse(item2["id"].ToString()) == 4 && id == 4)
                    {
                        x2 = int.Parse(item2["lv"].ToString());
                        if (x2 >= 1)
                        {
                            int ld = Random.Range(1, 101);
                            // Soul 4 gives one more unit when a roll of 1 to 100 is below num +
                            // numadd × (lv - 1), so an effect value of 20 succeeds on 19 rolls in
                            // 100.
                            if (ld < num2 + numadd * (x2 - 1))
                            {
                                islingneng = true;
                            }
                        }

                    }
                }

            }
            if (mypro.friend >= 200)
            {
                num += 1;
            }
            if (islingneng)
            {
                additem(x, num + 1);
                // The label names the base amount plus a note, while num + 1 is what goes into the
                // bag.
                eventshow.GetComponent<UILabel>().text = "获得【" + nick + "】*" + num + ",触发灵能额外获得1";
            }
            else
            {
                additem(x, num);
                eventshow.GetComponent<UILabel>().text = "获得【" + nick + "】*" + num;
            }
        }
        else if (ld2 <= 65 && ld2 > 50)//获得食物
        {
            int getid = Random.Range(1, 5);
            // Food 2 is swapped for food 1, except in chapter 1 where it stays food 2 one time in
            // five.
            if (getid == 2)
            {
                if (chapter == 1)
                {
                    if (Random.Range(0, 5) != 0)
                    {
                        getid = 1;
                    }
                }
                else
                {
                    getid = 1;
                }
            }
            string nick = "";
            foreach (var item in foodolist)
            {
                if (item["id"].ToString() == getid.ToString())
                {
                    nick = item["nick"].ToString();
                }
            }
            int x = Random.Range(1, 3);
            addfood(getid, x);
            eventshow.GetComponent<UILabel>().text = "获得【" + nick + "】*" + x;
        }
        else if (ld2 <= 95 && ld2 > 65)//遇到敌人,第一章有机会获得食物
        {
            // In chapter 1 a third of these rolls give food instead of a fight.
            if (chapter == 1)
            {
                if (Random.Range(0, 3) == 0)
                {
                    int getid = Random.Range(1, 5);
                    if (getid == 2)
                    {
                        getid = 1;
                    }
                    string nick = "";
                    foreach (var item in foodolist)
                    {
                        if (item["id"].ToString() == getid.ToString())
                        {
                            nick = item["nick"].ToString();
                        }
                    }
                    int x = Random.Range(1, 3);
                    addfood(getid, x);
                    eventshow.GetComponent<UILabel>().text = "获得【" + nick + "】*" + x;
                }
                else
                {
                    initenemy(0);
                }
            }
            else
            {
                initenemy(0);
            }
        }

        else if (ld2 <= 100 && ld2 > 95)//遇到随机事件
        {
            List<int> eventlist = new List<int>();
            // At destination 15, until enemy 62 has been beaten, the random event is always event
            // 11; otherwise it is 6 or 8 with equal odds.
            if (mudidi == 15 && !tongguanred)
            {
                eventlist.Add(11);
            }
            else
            {
                eventlist.Add(6);
                eventlist.Add(8);
            }
            eventid = eventlist[Random.Range(0, eventlist.Count)];
            initevent();
        }
        savefood();
        saveitem();
        savesoul();
        savemypro();
        savetansuo();
        updatemyproshow();
        eventshow.GetComponent<TweenScale>().ResetToBeginning();
        eventshow.GetComponent<TweenScale>().PlayForward();
    }
    /// <summary>
    /// Opens the event panel for eventid: the row's des is split on '&amp;' into lines and printed
    /// by nextdayxc, which ends with the row's choices because eventid is not 0. No matching row
    /// gives an empty line list.
    /// </summary>
    void initevent()
    {
        eventgrp.SetActive(true);
        NGUITools.DestroyChildren(eventroot.transform);
        NGUITools.DestroyChildren(eventchoseroot.transform);
        eventclose.gameObject.SetActive(false);
        eventnextpage.gameObject.SetActive(false);
        string[] jblist = new string[0];
        foreach (var item in eventchoseolist)
        {
            if (item["id"].ToString() == eventid.ToString())
            {
                string des = item["des"].ToString();
                // Event 6 rolls 50 to 99 times chapter + 1 and writes the amount into its text in
                // place of "50元"; "拿走" later pays this same amount.
                if (eventid == 6)
                {
                    dianluomoney = Random.RandomRange(50, 100) * (chapter + 1);
                    des = des.Replace("50元", moneychange(dianluomoney));
                }
                jblist = des.Split('&');
            }
        }
        // Started by name so the coroutine can receive the line array; nextdayxc stops all
        // coroutines of this object when it prints its last line.
        StartCoroutine("nextdayxc", jblist);
    }
    /// <summary>
    /// Starts a fight: id 0 picks at random among enemies whose chapter list contains the current
    /// chapter, and any other id fights that enemy. Stats are copied from the table, the enemy is
    /// added to the bestiary, conditions are cleared and round goes back to 1.
    /// </summary>
    void initenemy(int id = 0)//随机遇敌
    {
        enemypro = new Enemypro();
        List<int> enemylist = new List<int>();
        if (id == 0)
        {
            foreach (var item in enemyolist)
            {
                id = int.Parse(item["id"].ToString());
                // This local array hides the chapter field, which is why the comparison below
                // reads this.chapter.
                string[] chapter = item["chapter"].ToString().Split('&');
                foreach (var item2 in chapter)
                {
                    if (item2 == this.chapter.ToString())
                    {
                        enemylist.Add(id);
                        break;
                    }

                }
            }
        }
        else
        {
            enemylist.Add(id);

        }

        int ld = enemylist[Random.Range(0, enemylist.Count)];
        // At destination 4 of chapter 1, the random picks 16 and 22 are replaced by 49 and 50.
        if (chapter == 1)
        {
            if (mudidi == 4)
            {
                if (ld == 16)
                {
                    ld = 49;
                }
                if (ld == 22)
                {
                    ld = 50;
                }
            }
        }
        foreach (var item in enemyolist)
        {
            id = int.Parse(item["id"].ToString());
            if (ld == id)
            {
                string nick = item["nick"].ToString();
                enemypro.nick = nick;
                enemypro.id = int.Parse(item["id"].ToString());
                enemypro.bhp = int.Parse(item["hp"].ToString());
                enemypro.hp = int.Parse(item["hp"].ToString());
                enemypro.batk = int.Parse(item["atk"].ToString());
                enemypro.bdef = int.Parse(item["def"].ToString());
                enemypro.escape = int.Parse(item["escape"].ToString());
                enemypro.skill = item["skill"].ToString();
                enemypro.des = item["des"].ToString();
                enemypro.diaoluotype = item["diaoluotype"].ToString();
                enemypro.diaoluo = item["diaoluo"].ToString();
                enemypro.diaonick = int.Parse(item["diaonick"].ToString());
            }
        }
        // Each enemy id is recorded once, in the order first met, and saved to the "back" file.
        bool x = false;
        foreach (var item in tujianlist)
        {
            if (item == ld)
            {
                x = true;
            }
        }
        if (!x)
        {
            tujianlist.Add(ld);
        }
        savetujian();
        mypro.status = new List<string>();
        round = 1;
        startbattle();
    }
    /// <summary>
    /// 战斗
    /// </summary>
    void startbattle()
    {
        battleclose.gameObject.SetActive(false);
        escape.gameObject.SetActive(true);
        attackbtn.gameObject.SetActive(true);
        battlegrp.SetActive(true);
        NGUITools.DestroyChildren(enemymsgroot.transform);
        GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
        go.GetComponent<UILabel>().text = enemypro.des;
        enemymsgroot.Reposition();
        updatebattlemsg();
        cantouch = true;
    }
    void updatebattlemsg()//更新敌人属性栏
    {
        enemymsghp.text = "血量:" + enemypro.hp + "/" + enemypro.bhp;
        enemymsgnick.text = enemypro.nick;
        // An escape value of -1 or lower means escape is refused; it is shown as 0%.
        if (enemypro.escape <= -1)
        {
            escape.GetComponent<UILabel>().text = "逃跑0%";
        }
        else
        {
            escape.GetComponent<UILabel>().text = "逃跑" + enemypro.escape + "%";
        }
    }
    /// <summary>
    /// Player turn. A poisoned player first loses a tenth of max hp, so 15 at max 150; a stunned
    /// player loses the turn 30% of the time. Otherwise the hit is worked out below, and the
    /// enemy's death leads to battlefactory after a second while survival leads to soulattack.
    /// </summary>
    public void attack()
    {
        if (!cantouch)
        {
            return;
        }

        // Input stays locked from here until the enemy has answered or the fight ends.
        cantouch = false;
        enemymsgroot.Reposition();
        NGUITools.DestroyChildren(enemymsgroot.transform);
        if (mypro.status.Contains("中毒"))
        {
            int zhongdushanghai = Mathf.FloorToInt((mypro.bhp + mypro.ehp) / 10);
            GameObject go2 = Instantiate(enemymsgm, enemymsgroot.transform);
            mypro.hp -= zhongdushanghai;
            go2.GetComponent<UILabel>().text = "受到中毒伤害" + zhongdushanghai;
        }
        GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
        go.GetComponent<UILabel>().text = "";





        // Poison can finish the player before they strike; the loss costs 2 life and battlelose
        // follows a second later.
        if (mypro.hp <= 0)
        {
            go.GetComponent<UILabel>().text = "战斗失败,生命-2,生命值为0时,游戏失败";
            mypro.life -= 2;
            enemymsgroot.Reposition();
            Invoke("battlelose", 1f);
            updatemyproshow();
            updatebattlemsg();
            enemymsgroot.Reposition();
            return;
        }
        #region 攻击

        if (mypro.status.Contains("眩晕"))
        {
            if (Random.Range(1, 101) <= 30)
            {
                go.GetComponent<UILabel>().text = "张三眩晕了,无法发动攻击";
                Invoke("enemyattack", 1f);
                updatemyproshow();
                updatebattlemsg();
                enemymsgroot.Reposition();
                return;
            }
        }
        int atk = mypro.batk + mypro.eatk;
        // Random.Range(0, 101) yields 0 to 100, so ebaoji 30 doubles the attack on 31 of 101
        // rolls.
        int ld = Random.Range(0, 101);
        bool baoji = false;
        if (ld <= mypro.ebaoji)
        {
            atk *= 2;
            baoji = true;
        }

        int def = enemypro.bdef + enemypro.sdef;
        // Any edubo adds the current act to the attack, after the crit doubling.
        if (mypro.edubo > 0)
        {
            atk += mypro.act;
        }

        // Worked case: batk 10 and eatk 5 crit to 30, minus defence 8 gives 22; soul 11 doubles it
        // to 44 and friend 20 or more makes it floor(48.4) = 48.
        int shanghai = atk - def;
        int soulnum2 = 0;
        foreach (var item in soulolist)
        {
            int id = int.Parse(item["id"].ToString());
            int num = int.Parse(item["num"].ToString());
            int numadd = int.Parse(item["numadd"].ToString());
            foreach (var item2 in soullist)
            {
                // soulnum2 only marks whether soul 11 is owned at lv 1 or more; its table numbers
                // are not used.
                if (int.Parse(item2["id"].ToString()) == 11 && id == 11 && int.Parse(item2["lv"].ToString()) >= 1)
                {
                    soulnum2 = 2;
                }
            }
        }
        if (soulnum2 > 0)
        {
            shanghai *= 2;
        }
        if (mypro.friend >= 20)
        {
            shanghai = Mathf.FloorToInt(shanghai * 1.1f);
        }
        // Negative damage becomes 0, after the doublings, so a doubled negative never heals the
        // enemy.
        if (shanghai < 0)
        {
            shanghai = 0;
        }
        enemypro.hp -= shanghai;
        if (baoji)
        {
            playmusic(baojimp3);
            go.GetComponent<UILabel>().text = enemypro.nick + "受到" + shanghai + "点暴击伤害";
        }
        else
        {
            playmusic(atkmp3);
            go.GetComponent<UILabel>().text = enemypro.nick + "受到" + shanghai + "点伤害";
        }
        if (mypro.exixue > 0)
        {
            // Lifesteal heals exixue percent of the damage, rounded down and capped at max hp: 25%
            // of 48 is 12.
            int addhp = Mathf.FloorToInt(1f * mypro.exixue / 100 * shanghai);
            mypro.hp += addhp;
            if (mypro.hp > mypro.bhp + mypro.ehp)
            {
                mypro.hp = mypro.bhp + mypro.ehp;
            }
            go.GetComponent<UILabel>().text += ",自身恢复" + addhp + "点伤害";
        }
        // Some enemies react to being hit: 6 drops 5 to 10 money, 12 reflects 20% of the damage
        // and 47 drops 1 or 2 of food 1.
        switch (enemypro.id)
        {
            case 6://流浪汉捡钱
                int addmoney = Random.Range(5, 11);
                mypro.money += addmoney;
                go.GetComponent<UILabel>().text += ",得到" + moneychange(addmoney);
                updatemyproshow();
                break;
            case 12://毒贩自爆
                int shanghai2 = Mathf.FloorToInt(shanghai * 0.2f);
                mypro.hp -= shanghai2;
                go.GetComponent<UILabel>().text += ",受到" + shanghai2 + "点反伤";
                break;
            case 47://参果树
                int shuguonum = Random.Range(1, 3);
                addfood(1, shuguonum);
                go.GetComponent<UILabel>().text += ",得到【树果】*" + shuguonum;
                break;
        }

        if (enemypro.hp <= 0)
        {
            Invoke("battlefactory", 1f);
            enemymsgroot.Reposition();
            return;
        }

        // The enemy survived, so the player's soul attack is checked a second later.
        Invoke("soulattack", 1f);
        #endregion
        updatemyproshow();
        updatebattlemsg();
        enemymsgroot.Reposition();
    }
    /// <summary>
    /// Friendship bonus attack: at friend 50 or more it happens when a roll of 0 to 100 is 20 or
    /// less (21 in 101), and always at 300 or more. Without it the enemy turn runs at once; with it
    /// the enemy turn waits a second.
    /// </summary>
    public void soulattack()
    {
        // Poison or reflected damage from the player's own turn can already have brought hp to 0.
        if (mypro.hp <= 0)
        {
            GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
            go.GetComponent<UILabel>().text = "战斗失败,生命-2,生命值为0时,游戏失败";
            mypro.life -= 2;
            enemymsgroot.Reposition();
            Invoke("battlelose", 1f);
            return;
        }
        int ld = Random.Range(0, 101);
        bool canfriend = false;
        if (mypro.friend >= 50)
        {
            if (ld <= 20)
            {
                canfriend = true;
            }
        }
        if (mypro.friend >= 300)
        {
            canfriend = true;
        }

        if (canfriend)
        {

            GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
            go.GetComponent<UILabel>().text = "";

            int atk = mypro.batk + mypro.eatk;
            int ld2 = Random.Range(0, 101);
            bool baoji = false;
            // From friend 100 the soul attack crits on the same 21 in 101 chance; from friend 500
            // it doubles again while hp is below a fifth of the maximum.
            if (mypro.friend >= 100)
            {
                if (ld2 <= 20)
                {
                    atk *= 2;
                    baoji = true;
                }
            }
            if (mypro.friend >= 500)
            {
                if (mypro.hp < Mathf.FloorToInt((mypro.bhp + mypro.ehp) / 5))
                {
                    atk *= 2;
                }
            }
            int def = enemypro.bdef + enemypro.sdef;
            int shanghai = atk - def;
            int soulnum = 0;
            foreach (var item in soulolist)
            {
                int id = int.Parse(item["id"].ToString());
                int lv = 0;
                int num = int.Parse(item["num"].ToString());
                int numadd = int.Parse(item["numadd"].ToString());
                foreach (var item2 in soullist)
                {
                    if (int.Parse(item2["id"].ToString()) == 7 && id == 7)
                    {
                        // Soul 7 at lv 1 or more sets a heal percent of num + numadd × (lv - 1).
                        lv = int.Parse(item2["lv"].ToString());
                        if (lv >= 1)
                        {
                            soulnum = num + numadd * (lv - 1);
                        }
                    }
                }
            }
            int soulnum2 = 0;
            foreach (var item in soulolist)
            {
                int id = int.Parse(item["id"].ToString());
                int num = int.Parse(item["num"].ToString());
                int numadd = int.Parse(item["numadd"].ToString());
                foreach (var item2 in soullist)
                {
                    if (int.Parse(item2["id"].ToString()) == 8 && id == 8)
                    {
                        // Soul 8 at lv 1 or more sets the percent of attack used for a second hit.
                        int lv = int.Parse(item2["lv"].ToString());
                        if (lv >= 1)
                        {
                            soulnum2 = num + numadd * (lv - 1);
                        }
                    }
                }
            }
            if (shanghai < 0)
            {
                shanghai = 0;
            }
            if (baoji)
            {
                playmusic(baojimp3);
                go.GetComponent<UILabel>().text = "灵魂攻击:" + enemypro.nick + "受到" + shanghai + "点暴击伤害";
            }
            else
            {
                playmusic(atkmp3);
                go.GetComponent<UILabel>().text = "灵魂攻击:" + enemypro.nick + "受到" + shanghai + "点伤害";
            }
            enemypro.hp -= shanghai;
            if (soulnum > 0)
            {
                // Heals that percent of the damage dealt; hp can go over the maximum here until
                // updatemyproshow clamps it just below.
                int soulnhuifu = Mathf.FloorToInt(shanghai * (1f * soulnum / 100));
                mypro.hp += soulnhuifu;
                GameObject go2 = Instantiate(enemymsgm, enemymsgroot.transform);
                go2.GetComponent<UILabel>().text = "触发灵能,自身恢复血量" + soulnhuifu;
            }
            if (soulnum2 > 0)
            {
                // The second hit is a percent of attack minus full defence: attack 40 at 50%
                // against defence 8 deals 20 - 8 = 12.
                int yingpushanghai = Mathf.FloorToInt(atk * (1f * soulnum2 / 100)) - def;
                if (yingpushanghai < 0)
                {
                    yingpushanghai = 0;
                }
                enemypro.hp -= yingpushanghai;
                GameObject go2 = Instantiate(enemymsgm, enemymsgroot.transform);
                go2.GetComponent<UILabel>().text = "发动影仆,造成" + yingpushanghai + "点伤害";
            }
            updatemyproshow();
            updatebattlemsg();
            if (enemypro.hp <= 0)
            {
                enemymsgroot.Reposition();
                Invoke("battlefactory", 1f);
                return;
            }
            Invoke("enemyattack", 1f);
        }
        else
        {
            enemyattack();
        }
        enemymsgroot.Reposition();
    }
    /// <summary>
    /// Enemy turn: a possible weishe skip, the enemy's skill effect, then unless it is enemy 8 or
    /// 12 a hit on the player with lifesteal and reflection, then checks for defeat before victory,
    /// so a turn that ends with both at 0 counts as a loss. Input opens again only when the fight
    /// goes on.
    /// </summary>
    public void enemyattack()
    {
        GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
        go.GetComponent<UILabel>().text = "";

        if (mypro.hp <= 0)
        {
            go.GetComponent<UILabel>().text = "战斗失败,生命-2,生命值为0时,游戏失败";
            mypro.life -= 2;
            enemymsgroot.Reposition();
            Invoke("battlelose", 1f);
            return;
        }
        bool weishe = false;
        // round is bumped below on every call, so only the first enemy turn of a fight can roll
        // soul 10.
        if (round <= 1)
        {
            foreach (var item in soulolist)
            {
                int id = int.Parse(item["id"].ToString());
                int x = 0;
                int num = int.Parse(item["num"].ToString());
                int numadd = int.Parse(item["numadd"].ToString());
                foreach (var item2 in soullist)
                {
                    if (int.Parse(item2["id"].ToString()) == 10 && id == 10)
                    {
                        x = int.Parse(item2["lv"].ToString());
                        // Soul 10 stops the enemy when a roll of 1 to 100 is below num + numadd ×
                        // (lv - 1).
                        if (x >= 1 && Random.Range(1, 101) < num + numadd * (x - 1))
                        {
                            weishe = true;
                        }
                    }

                }
            }
        }
        round++;
        if (weishe)
        {
            go.GetComponent<UILabel>().text = "触发威慑,敌人行动不能";
            cantouch = true;
            enemymsgroot.Reposition();
            updatemyproshow();
            updatebattlemsg();
            return;
        }

        go.GetComponent<UILabel>().text = enemypro.nick + "使用" + enemypro.skill;
        // Skill effects by enemy id. Enemies 6, 11 and 47 flee half the time and 35 always flees,
        // each through enemyescape a second later. Enemy 8 steals 10 to 19 times chapter + 1 and
        // flees one time in four, or always once money is 0 or less. Enemy 12 raises defence, 31
        // poisons, 41 stuns half the time, 32 either raises attack or takes 50 to 99 money, and 49
        // hands the player 10 to 19.
        switch (enemypro.id)
        {
            case 6://流浪汉游逸
                if (Random.Range(0, 2) == 1)
                {
                    go.GetComponent<UILabel>().text += ",逃走了";
                    Invoke("enemyescape", 1f);
                    enemymsgroot.Reposition();
                    return;
                }
                break;
            case 8://小偷推开
                int money = Random.Range(10, 20) * (chapter + 1);
                // Money may go negative for a moment; updatemyproshow just below lifts it back to
                // 0.
                mypro.money -= money;
                go.GetComponent<UILabel>().text += ",偷走了" + moneychange(money);
                playmusic(buymp3);
                updatemyproshow();
                int ld = Random.Range(0, 4);
                if (mypro.money <= 0)
                {
                    ld = 0;
                }
                if (ld == 0)
                {
                    enemymsgroot.Reposition();
                    Invoke("enemyescape", 1f);
                    return;
                }
                break;
            case 11://怂气泡
                if (Random.Range(0, 2) == 1)
                {
                    go.GetComponent<UILabel>().text += ",吓得逃走了";
                    Invoke("enemyescape", 1f);
                    enemymsgroot.Reposition();
                    return;
                }
                break;
            case 12://提高防御
                enemypro.sdef += Mathf.FloorToInt(enemypro.bdef * 0.3f);
                go.GetComponent<UILabel>().text += ",防御力上升了";
                break;
            case 31://中毒
                if (!mypro.status.Contains("中毒"))
                {
                    mypro.status.Add("中毒");
                    go.GetComponent<UILabel>().text += ",你中毒了";
                }
                break;
            case 32://男爵泥人
                if (Random.Range(0, 2) == 0)
                {
                    enemypro.satk += Mathf.FloorToInt(enemypro.batk * 0.3f);
                    go.GetComponent<UILabel>().text += "," + enemypro.satk + "攻击力提高";
                }
                else
                {
                    int qiaozhamoney = Random.Range(50, 100);
                    mypro.money -= qiaozhamoney;
                    updatemyproshow();
                    go.GetComponent<UILabel>().text += ",敲诈了你" + moneychange(qiaozhamoney);
                }
                break;
            case 35://目击者
                go.GetComponent<UILabel>().text += ",吓得逃走了";
                Invoke("enemyescape", 1f);
                enemymsgroot.Reposition();
                return;
            case 41://蒙面强盗打昏
                if (Random.Range(0, 2) == 1 && !mypro.status.Contains("眩晕"))
                {
                    mypro.status.Add("眩晕");
                    go.GetComponent<UILabel>().text += ",你被敲晕了";
                }
                break;
            case 47://参果树逃跑
                if (Random.Range(0, 2) == 1)
                {
                    go.GetComponent<UILabel>().text += ",逃走了";
                    Invoke("enemyescape", 1f);
                    enemymsgroot.Reposition();
                    return;
                }
                break;
            case 49://小偷偷走
                int money2 = Random.Range(10, 20);
                mypro.money += money2;
                go.GetComponent<UILabel>().text += "获得" + moneychange(money2);
                playmusic(buymp3);
                break;
        }
        // Enemies 12 and 8 use their turn only for the skill above and deal no damage.
        if (enemypro.id != 12 && enemypro.id != 8)
        {
            int atk = enemypro.batk + enemypro.satk;
            bool baoji = false;
            if (enemypro.id == 30 || enemypro.id == 21 || enemypro.id == 36)
            {
                int gailv = Random.Range(0, 101);
                // These three enemies crit using the player's ebaoji, on the same 0 to 100 roll as
                // the player's attack.
                if (gailv <= mypro.ebaoji)
                {
                    atk *= 2;
                    baoji = true;
                }
            }
            // Player defence adds base, equipment and extra parts, unlike the player's attack,
            // which leaves out satk.
            int def = mypro.bdef + mypro.edef + mypro.sdef;
            int shanghai = atk - def;
            if (enemypro.id == 50)
            {
                int x = Random.Range(1, 4);
                // Enemy 50 hits 1 to 3 times: damage 12 with 3 hits becomes 36, before the clamp
                // at 0.
                shanghai *= x;
                go.GetComponent<UILabel>().text += "命中" + x + "次";
            }


            if (shanghai < 0)
            {
                shanghai = 0;
            }
            mypro.hp -= shanghai;


            if (baoji)
            {
                playmusic(aidamp3);
                go.GetComponent<UILabel>().text += ",造成" + shanghai + "点暴击伤害";
            }
            else
            {
                playmusic(aidamp3);
                go.GetComponent<UILabel>().text += ",造成" + shanghai + "点伤害";
            }


            switch (enemypro.id)
            {
                case 9:
                case 10:
                case 28:
                case 29:
                case 33:
                case 42://吸血
                    // These enemies heal 30% of the damage they dealt, rounded down, with no cap
                    // at their maximum.
                    enemypro.hp += Mathf.FloorToInt(shanghai*0.3f);
                    go.GetComponent<UILabel>().text += ",恢复" + Mathf.FloorToInt(shanghai * 0.3f) + "点血量";
                    break;
            }
            //反伤
            if (mypro.efanshang > 0)
            {
                // Reflection hits the enemy for efanshang percent of the damage taken.
                enemypro.hp -= Mathf.FloorToInt(shanghai * (1f * mypro.efanshang / 100));
                go.GetComponent<UILabel>().text += "," + enemypro.nick + "受到" + Mathf.FloorToInt(shanghai * (1f * mypro.efanshang / 100)) + "点反伤";
            }





            updatemyproshow();
            updatebattlemsg();
            // Player defeat is checked before the enemy's, so a reflection that also kills the
            // enemy still counts as a loss.
            if (mypro.hp <= 0)
            {
                GameObject go23 = Instantiate(enemymsgm, enemymsgroot.transform);
                go23.GetComponent<UILabel>().text = "战斗失败,生命-2,生命值为0时,游戏失败";
                mypro.life -= 2;
                enemymsgroot.Reposition();
                updatemyproshow();
                updatebattlemsg();
                Invoke("battlelose", 1f);
                enemymsgroot.Reposition();
                return;
            }
            if (enemypro.hp <= 0)
            {
                Invoke("battlefactory", 1f);
                enemymsgroot.Reposition();
                return;
            }
            cantouch = true;
        }
        else
        {
            cantouch = true;
        }

        enemymsgroot.Reposition();
        updatemyproshow();
        updatebattlemsg();
    }
    /// <summary>
    /// Ends the fight without reward when the enemy flees: the log is cleared and only the close
    /// button is left.
    /// </summary>
    void enemyescape()
    {
        NGUITools.DestroyChildren(enemymsgroot.transform);
        GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
        go.GetComponent<UILabel>().text = enemypro.nick + "逃跑了";
        playmusic(taopaomp3);
        battleclose.gameObject.SetActive(true);
        escape.gameObject.SetActive(false);
        attackbtn.gameObject.SetActive(false);
        enemymsgroot.Reposition();
    }
    /// <summary>
    /// Escape succeeds when Random.Range(0, 100), which yields 0 to 99, is below the escape value:
    /// 30 gives 30 in 100. Each failure adds 10, up to 100, and hands the turn to the enemy.
    /// </summary>
    public void taopao()//逃跑按钮
    {
        if (!cantouch)
        {
            return;
        }
        if (enemypro.escape <= -1)
        {
            tips("不能逃跑");
            return;
        }
        NGUITools.DestroyChildren(enemymsgroot.transform);
        GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
        int ld = Random.Range(0, 100);
        if (ld < enemypro.escape)
        {
            go.GetComponent<UILabel>().text = "逃跑成功";
            StartCoroutine("escapesuccess");

            playmusic(taopaomp3);
        }
        else
        {
            go.GetComponent<UILabel>().text = "逃跑失败";
            enemypro.escape += 10;
            if (enemypro.escape > 100)
            {
                enemypro.escape = 100;
            }
            escape.GetComponent<UILabel>().text = "逃跑" + enemypro.escape + "%";
            Invoke("enemyattack", 1f);
        }
        enemymsgroot.Reposition();
        // Locked on both outcomes; a failed escape unlocks at the end of enemyattack, and a
        // successful one leaves battle a second later.
        cantouch = false;

    }
    /// <summary>
    /// Leaves battle one second after a successful escape; closebattle still runs its story
    /// branches for the fled enemy's id.
    /// </summary>
    IEnumerator escapesuccess()
    {
        yield return new WaitForSeconds(1f);
        closebattle();

    }
    void intskillolist()
    {
    }
    /// <summary>
    /// Raises an owned skill by one level, or adds it at lv 1; it returns on the first match, so
    /// ids stay unique.
    /// </summary>
    void addskill(int id)
    {
        foreach (var item in skilllist)
        {
            if (item["id"].ToString() == id.ToString())
            {
                int lv = int.Parse(item["lv"].ToString());
                lv += 1;
                item["lv"] = lv;
                return;
            }
        }
        JsonData json = new JsonData();
        json["id"] = id;
        json["lv"] = 1;
        skilllist.Add(json);
    }

    /// <summary>
    /// Lists owned skills by joining skilllist and skillolist on id, with each button's child named
    /// by the id for surechoseskill.
    /// </summary>
    public void openchoseskill()
    {
        if (!cantouch)
        {
            return;
        }
        choseskillgrp.SetActive(true);
        NGUITools.DestroyChildren(choseskillroot.transform);
        foreach (var item in skilllist)
        {
            foreach (var item2 in skillolist)
            {
                if (item["id"].ToString() == item2["id"].ToString())
                {
                    GameObject go = Instantiate(choseskillm, choseskillroot.transform);
                    go.GetComponent<UILabel>().text = item2["nick"].ToString() + "lv" + item["lv"].ToString();
                    go.transform.GetChild(0).name = item["id"].ToString();
                    UIEventListener.Get(go.transform.GetChild(0).gameObject).onClick = surechoseskill;
                }
            }
        }
        choseskillroot.Reposition();
    }
    /// <summary>
    /// Uses the chosen skill for the turn: it closes the list, locks input, deals the skill damage
    /// and, unless the enemy dies, passes to the enemy a second later. No qili is spent.
    /// </summary>
    void surechoseskill(GameObject go)//选择道具
    {
        choseskillgrp.SetActive(false);
        cantouch = false;
        foreach (var item in skillolist)
        {
            if (item["id"].ToString() == go.name)
            {
                int lv = 0;
                foreach (var item2 in skilllist)
                {
                    if (item2["id"].ToString() == go.name)
                    {
                        lv = int.Parse(item2["lv"].ToString());
                    }
                }
                // The figure the skill page shows, atk + atkadd × lv, less the enemy's defence.
                int shanghai = int.Parse(item["atk"].ToString()) + int.Parse(item["atkadd"].ToString()) * lv - enemypro.bdef - enemypro.sdef;
                if (shanghai < 0)
                {
                    shanghai = 0;
                }
                enemypro.hp -= shanghai;
                GameObject go2 = Instantiate(enemymsgm, enemymsgroot.transform);
                go2.GetComponent<UILabel>().text = item["nick"].ToString() + ":" + enemypro.nick + "受到" + shanghai + "点伤害";
                updatebattlemsg();
                if (enemypro.hp <= 0)
                {
                    Invoke("battlefactory", 1f);
                    enemymsgroot.Reposition();
                    return;
                }
            }
        }
        // The player cannot lose hp in this turn, so this only fires when hp was already 0 or less
        // before the skill.
        if (mypro.hp <= 0)
        {
            GameObject go3 = Instantiate(enemymsgm, enemymsgroot.transform);
            enemymsgroot.Reposition();
            go3.GetComponent<UILabel>().text = "战斗失败,生命-2,生命值为0时,游戏失败";
            mypro.life -= 2;
            Invoke("battlelose", 1f);
            return;
        }
        Invoke("enemyattack", 1f);
    }
    void friendattack()//伙伴技能
    {
    }
    /// <summary>
    /// Ends the fight as a win after 1.5 seconds, through tunshisuccess and battlefactory, without
    /// touching the enemy's hp.
    /// </summary>
    public void tunshi()//吞噬
    {
        if (!cantouch)
        {
            return;
        }
        NGUITools.DestroyChildren(enemymsgroot.transform);
        GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
        enemymsgroot.Reposition();
        cantouch = false;
        StartCoroutine("tunshisuccess");
    }
    IEnumerator tunshisuccess()
    {
        yield return new WaitForSeconds(1.5f);
        battlefactory();
    }
    /// <summary>
    /// Victory rewards: a roll in the diaoluo range, paid as money, materials or food by
    /// diaoluotype, plus chances from souls 9 and 5, then the close button is shown.
    /// </summary>
    void battlefactory()//奖励
    {
        GameObject go = Instantiate(enemymsgm, enemymsgroot.transform);
        go.GetComponent<UILabel>().text = "战斗胜利";
        string[] money = enemypro.diaoluo.Split('&');
        // diaoluo is "min&max" and the int Random.Range excludes max, so "3&6" gives 3, 4 or 5.
        int x1 = Random.Range(int.Parse(money[0]), int.Parse(money[1]));
        if (enemypro.diaoluotype == "money")
        {
            GameObject go1 = Instantiate(enemymsgm, enemymsgroot.transform);
            go1.GetComponent<UILabel>().text = "获得" + moneychange(x1);
            mypro.money += x1;
            updatemyproshow();
        }
        else
        {
            string nick = "";
            switch (enemypro.diaoluotype)
            {
                case "sucai":
                    // A drop of material 6 becomes material 5 half the time.
                    if (enemypro.diaonick.ToString() == "6")//深林怪增加妖狐毛
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            enemypro.diaonick = 5;
                        }
                    }
                    foreach (var item in itemolist)
                    {
                        if (item["id"].ToString() == enemypro.diaonick.ToString())
                        {
                            nick = item["nick"].ToString();
                        }
                    }
                    bool islingneng2 = false;
                    foreach (var item in soulolist)
                    {
                        int id = int.Parse(item["id"].ToString());
                        int x = 0;
                        int num = int.Parse(item["num"].ToString());
                        int numadd = int.Parse(item["numadd"].ToString());
                        foreach (var item2 in soullist)
                        {
                            if (int.Parse(item2["id"].ToString()) == 9 && id == 9)
                            {
                                x = int.Parse(item2["lv"].ToString());
                                if (x >= 1)
                                {
                                    // Soul 9 adds one unit when a roll of 1 to 100 is below its
                                    // effect value; as in exploration, the message names x1 and
                                    // the bag gets x1 + 1.
                                    if (Random.Range(1, 101) < num + numadd * (x - 1))
                                    {
                                        islingneng2 = true;
                                    }
                                }
                            }

                        }
                    }
                    if (islingneng2)
                    {
                        additem(enemypro.diaonick, x1 + 1);
                        GameObject go2 = Instantiate(enemymsgm, enemymsgroot.transform);
                        go2.GetComponent<UILabel>().text = "获得:" + nick + "*" + x1 + ",触发灵能,额外获得1";
                    }
                    else
                    {
                        additem(enemypro.diaonick, x1);
                        GameObject go2 = Instantiate(enemymsgm, enemymsgroot.transform);
                        go2.GetComponent<UILabel>().text = "获得:" + nick + "*" + x1;
                    }
                    break;
                case "food":
                    foreach (var item in foodolist)
                    {
                        if (item["id"].ToString() == enemypro.diaonick.ToString())
                        {
                            nick = item["nick"].ToString();
                        }
                    }
                    GameObject go3 = Instantiate(enemymsgm, enemymsgroot.transform);
                    go3.GetComponent<UILabel>().text = "获得:" + nick + "*" + x1;
                    addfood(enemypro.diaonick, x1);
                    break;
            }

        }
        bool islingneng = false;
        foreach (var item in soulolist)
        {
            int id = int.Parse(item["id"].ToString());
            int x = 0;
            int num = int.Parse(item["num"].ToString());
            int numadd = int.Parse(item["numadd"].ToString());
            foreach (var item2 in soullist)
            {
                if (int.Parse(item2["id"].ToString()) == 5 && id == 5)
                {
                    x = int.Parse(item2["lv"].ToString());
                    if (x >= 1)
                    {
                        // Soul 5 grants one soul point on the same kind of roll.
                        if (Random.Range(1, 101) < num + numadd * (x - 1))
                        {
                            islingneng = true;
                        }
                    }
                }
            }
        }
        if (islingneng)
        {
            mypro.soul += 1;
            GameObject go2 = Instantiate(enemymsgm, enemymsgroot.transform);
            go2.GetComponent<UILabel>().text = "触发灵能,额外获得灵能1";
        }
        playmusic(vatorymp3);
        escape.gameObject.SetActive(false);
        attackbtn.gameObject.SetActive(false);
        battleclose.gameObject.SetActive(true);
        updatemyproshow();
        updatebattlemsg();
        enemymsgroot.Reposition();
    }
    void diaoluoitem()
    {
        updatemyproshow();
    }
    /// <summary>
    /// After a loss the close button shows; a listed story enemy plays story 52 and leaves hp as it
    /// is, while any other loss leaves the player at 1 hp and saves.
    /// </summary>
    void battlelose()
    {
        battleclose.gameObject.SetActive(true);
        escape.gameObject.SetActive(false);
        attackbtn.gameObject.SetActive(false);
        enemymsgroot.Reposition();
        if (enemypro.id == 34 || enemypro.id == 5 || enemypro.id == 7 || enemypro.id == 36 || enemypro.id == 37 || enemypro.id == 38 || enemypro.id == 39 || enemypro.id == 43 || enemypro.id == 48 || enemypro.id == 51 || enemypro.id == 52 || enemypro.id == 53 || enemypro.id == 54 || enemypro.id == 55 || enemypro.id == 56 || enemypro.id == 63 || enemypro.id == 64)
        {
            jubenid = 52;
            createjuben();
            return;
        }
        mypro.hp = 1;
        savemypro();
        updatemyproshow();
    }
    /// <summary>
    /// Runs when the battle panel closes, also after an escape: the enemy id decides what follows,
    /// either a story row, a new destination saved with a backup, or the next fight in a chain.
    /// </summary>
    public void closebattle()//战斗后继续或返回
    {
        battlegrp.SetActive(false);
        if (enemypro.id == 34)//拿到敌人的id，比如14，要做的就是读取第14条事件剧本
        {
            jubenid = 6;
            createjuben();
        }
        if (enemypro.id == 48)
        {
            mudidi = 3;
            updatemudidi();
            savedata();
            backup();
        }
        if (enemypro.id == 43)
        {
            jubenid = 11;
            createjuben();
        }
        if (enemypro.id == 51)
        {
            mudidi = 5;
            updatemudidi();
            savedata();
            backup();

        }
        if (enemypro.id == 7)
        {
            jubenid = 17;
            createjuben();
        }
        if (enemypro.id == 36)
        {
            jubenid = 20;
            createjuben();
        }
        if (enemypro.id == 52)
        {
            jubenid = 53;
            createjuben();
        }
        if (enemypro.id == 5)
        {
            jubenid = 25;
            createjuben();
        }
        if (enemypro.id == 53)
        {
            mudidi = 11;
            updatemudidi();
            updatemyproshow();
            mainbtnlist[9] = true;
            updatemainbtn();
            savedata();
            backup();
        }
        if (enemypro.id == 54)
        {
            jubenid = 30;
            createjuben();
        }
        if (enemypro.id == 55)
        {
            jubenid = 54;
            createjuben();
        }
        if (enemypro.id == 56)
        {
            jubenid = 34;
            createjuben();
        }
        if (enemypro.id == 37)
        {
            jubenid = 36;
            createjuben();
        }
        // Fights 57 to 62 form a chain where each close starts the next fight; beating 62 sets
        // tongguanred.
        if (enemypro.id == 57)
        {
            initenemy(58);
        }
        else if (enemypro.id == 58)
        {
            initenemy(59);
            eventgrp.SetActive(false);
        }
        else if (enemypro.id == 59)
        {
            initenemy(60);
            eventgrp.SetActive(false);
        }
        else if (enemypro.id == 60)
        {
            initenemy(61);
            eventgrp.SetActive(false);
        }
        else if (enemypro.id == 61)
        {
            initenemy(62);
            eventgrp.SetActive(false);
        }
        else if (enemypro.id == 62)
        {
            tongguanred = true;
            eventgrp.SetActive(false);
            savedata();
        }
        // Enemy 39 leads to 63; after 63 the player gets story 39 when equipment 13 is owned at lv
        // 1 or more, otherwise fight 64, and 64 leads to story 38.
        if (enemypro.id == 39)
        {
            initenemy(63);
        }
        else if (enemypro.id == 63)
        {
            bool haveequip = false;
            foreach (var item in equiplist)
            {
                if (item["id"].ToString() == "13" && int.Parse(item["lv"].ToString()) >= 1)
                {
                    haveequip = true;
                }
            }
            if (haveequip)
            {
                jubenid = 39;
                createjuben();
            }
            else
            {
                initenemy(64);
            }
        }
        else if (enemypro.id == 64)
        {
            jubenid = 38;
            createjuben();
        }
        // Story fights skip the general save here, since their branches save, start story or start
        // the next fight themselves.
        int[] jubenenemy = { 34, 48, 43, 51, 7, 36, 52, 5, 53, 54, 55, 56, 37, 57, 58, 59, 60, 61, 62, 39, 63, 64 };
        bool havebattle = false;
        foreach (var item in jubenenemy)
        {
            if (enemypro.id == item)
            {
                havebattle = true;
            }
        }
        if (!havebattle)
        {
            savedata();
        }
    }

    /// <summary>
    /// Entering the casino costs 5 act and is refused once total winnings reach the cap; the stake
    /// buttons then decide the bet.
    /// </summary>
    public void openduchang()
    {
        if (nowjiangchi >=maxjiangchi)
        {
            tips("小兔崽子！赌场都被你赢光了");
            return;
        }
        if (mypro.act >= 5)
        {
            mypro.act -= 5;
            updatemyproshow();
        }
        else
        {
            tips("行动力不足");
            return;
        }
        savemypro();
        duchanggrp.SetActive(true);
        duchangclose.SetActive(true);
        NGUITools.DestroyChildren(duchangmyroot.transform);
        NGUITools.DestroyChildren(duchangenemyroot.transform);
        huanpai.SetActive(false);
        duchangmsg.text = "选择金额";
        yiyuan.SetActive(true);
        wuyuan.SetActive(true);
        opencardbtn.SetActive(false);
        fapaibtn.SetActive(false);
        duchangresult.text = "";

        // Fresh card lists so no card from the last visit is counted.
        mycardlist = new List<GameObject>();
        enemycardlist = new List<GameObject>();
        updateduzi();
    }
    public void closeduchang()//关闭赌场
    {
        duchanggrp.SetActive(false);
    }
    /// <summary>
    /// A stake of 100 units, which moneychange shows as 1元, is paid now and dealt at once.
    /// </summary>
    public void yiyuanchang()
    {
        if (mypro.money >= 100)
        {
            duchangmoney = 100;
            mypro.money -= 100;
            tips("金钱-1元");
            fapai();
            updatemyproshow();
        }
        else
        {
            tips("金钱不足");
        }

    }
    /// <summary>
    /// A stake of 500 units, shown as 5元, is paid now and dealt at once.
    /// </summary>
    public void wuyuanchang()
    {
        if (mypro.money >= 500)
        {
            duchangmoney = 500;
            mypro.money -= 500;
            updatemyproshow();
            tips("金钱-5元");
            fapai();
        }
        else
        {
            tips("金钱不足");
        }

    }
    /// <summary>
    /// Card objects in hand order; changecard, checkcard and opencard read their pai components.
    /// </summary>
    List<GameObject> mycardlist;
    List<GameObject> enemycardlist;
    /// <summary>
    /// Deals five cards each: every card draws its own suit 0 to 3 and rank 0 to 12, so the same
    /// card can turn up more than once. Player cards show suit name plus rank, and the dealer's
    /// stay blank until opencard.
    /// </summary>
    public void fapai()//发牌(进入页面调用)
    {
        NGUITools.DestroyChildren(duchangmyroot.transform);
        NGUITools.DestroyChildren(duchangenemyroot.transform);
        playmusic(xipaimp3);
        mycardlist = new List<GameObject>();
        enemycardlist = new List<GameObject>();
        fapaibtn.SetActive(false);
        duchangclose.SetActive(false);
        yiyuan.SetActive(false);
        wuyuan.SetActive(false);
        huanpai.SetActive(true);
        opencardbtn.SetActive(false);
        duchangresult.text = "";
        duchangmsg.text = "选择您要丢弃的牌,再点击换牌";
        for (int i = 0; i < 5; i++)
        {
            GameObject go = Instantiate(paim, duchangmyroot.transform);
            go.GetComponent<pai>().Type = Random.Range(0, 4);
            go.GetComponent<pai>().Num = Random.Range(0, 13);
            switch (go.GetComponent<pai>().Type)
            {
                case 0:
                    go.GetComponent<UILabel>().text = "黑桃";
                    break;
                case 1:
                    go.GetComponent<UILabel>().text = "红桃";
                    break;
                case 2:
                    go.GetComponent<UILabel>().text = "方块";
                    break;
                case 3:
                    go.GetComponent<UILabel>().text = "梅花";
                    break;
            }
            if (go.GetComponent<pai>().Num <= 9)
            {
                // Ranks 0 to 9 show as 1 to 10 and 10, 11 and 12 as J, Q and K.
                go.GetComponent<UILabel>().text += go.GetComponent<pai>().Num + 1;
            }
            else
            {
                switch (go.GetComponent<pai>().Num)
                {
                    case 10:
                        go.GetComponent<UILabel>().text += "J";
                        break;
                    case 11:
                        go.GetComponent<UILabel>().text += "Q";
                        break;
                    case 12:
                        go.GetComponent<UILabel>().text += "K";
                        break;
                }
            }
            // A click on the card's first child marks it for discard through changpai.
            UIEventListener.Get(go.transform.GetChild(0).gameObject).onClick = changpai;
            mycardlist.Add(go);
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject go = Instantiate(paim, duchangenemyroot.transform);
            go.GetComponent<pai>().Type = Random.Range(0, 4);
            go.GetComponent<pai>().Num = Random.Range(0, 13);
            go.GetComponent<UILabel>().text = "";
            enemycardlist.Add(go);
        }
        duchangmyroot.Reposition();
        duchangenemyroot.Reposition();
    }
    /// <summary>
    /// Toggles the clicked card's discard mark and raises a marked card 70 units so the choice is
    /// visible.
    /// </summary>
    void changpai(GameObject go)
    {
        if (go.transform.parent.GetComponent<pai>().change)
        {
            go.transform.parent.GetComponent<pai>().change = false;
            go.transform.parent.localPosition = new Vector3(go.transform.parent.localPosition.x, 0, go.transform.parent.localPosition.z);
        }
        else
        {
            go.transform.parent.GetComponent<pai>().change = true;
            go.transform.parent.localPosition = new Vector3(go.transform.parent.localPosition.x, 70, go.transform.parent.localPosition.z);
        }
    }
    /// <summary>
    /// Replaces every marked card with a new random one and locks the hand, then lets the dealer
    /// draw by its hand: the two unmatched cards of a three of a kind, the unmatched card of two
    /// pairs, or all five on nothing. Other dealer hands are kept.
    /// </summary>
    public void changecard()//换牌
    {
        int changenum = 0;
        opencardbtn.SetActive(true);
        huanpai.SetActive(false);
        duchangmsg.text = "请点击开牌";
        // Walking from the end means removing a card never shifts an index still to be visited.
        for (int i = mycardlist.Count - 1; i >= 0; i--)
        {
            mycardlist[i].transform.GetChild(0).GetComponent<UIEventListener>().enabled = false;
            if (mycardlist[i].GetComponent<pai>().change)
            {
                for (int j = duchangmyroot.transform.childCount - 1; j >= 0; j--)
                {
                    if (mycardlist[i] == duchangmyroot.transform.GetChild(j).gameObject)
                    {
                        DestroyImmediate(duchangmyroot.transform.GetChild(j).gameObject);

                    }
                }
                mycardlist.Remove(mycardlist[i]);
                changenum++;
            }
        }
        for (int i = 0; i < changenum; i++)
        {
            GameObject go = Instantiate(paim, duchangmyroot.transform);
            go.GetComponent<pai>().Type = Random.Range(0, 4);
            go.GetComponent<pai>().Num = Random.Range(0, 13);
            switch (go.GetComponent<pai>().Type)
            {
                case 0:
                    go.GetComponent<UILabel>().text = "黑桃";
                    break;
                case 1:
                    go.GetComponent<UILabel>().text = "红桃";
                    break;
                case 2:
                    go.GetComponent<UILabel>().text = "方块";
                    break;
                case 3:
                    go.GetComponent<UILabel>().text = "梅花";
                    break;
            }
            if (go.GetComponent<pai>().Num <= 9)
            {
                go.GetComponent<UILabel>().text += go.GetComponent<pai>().Num + 1;
            }
            else
            {
                switch (go.GetComponent<pai>().Num)
                {
                    case 10:
                        go.GetComponent<UILabel>().text += "J";
                        break;
                    case 11:
                        go.GetComponent<UILabel>().text += "Q";
                        break;
                    case 12:
                        go.GetComponent<UILabel>().text += "K";
                        break;
                }
            }
            mycardlist.Add(go);
            go.transform.GetChild(0).GetComponent<UIEventListener>().enabled = false;
        }
        // checkcard also fills pos with the positions of cards whose rank is unmatched; the dealer
        // branches below rely on that.
        string checkenemycard = checkcard(enemycardlist);
        if (checkenemycard == "Three of a kind")
        {
            for (int i = enemycardlist.Count - 1; i >= 0; i--)
            {
                foreach (var number in pos)
                {
                    if (number == i)
                    {
                        for (int j = duchangenemyroot.transform.childCount - 1; j >= 0; j--)
                        {
                            if (enemycardlist[i] == duchangenemyroot.transform.GetChild(j).gameObject)
                            {
                                DestroyImmediate(duchangenemyroot.transform.GetChild(j).gameObject);

                            }
                        }
                        enemycardlist.Remove(enemycardlist[i]);
                    }
                }

            }
            for (int i = 0; i < pos.Count; i++)
            {
                GameObject go = Instantiate(paim, duchangenemyroot.transform);
                go.GetComponent<pai>().Type = Random.Range(0, 4);
                go.GetComponent<pai>().Num = Random.Range(0, 13);
                go.GetComponent<UILabel>().text = "";
                enemycardlist.Add(go);
                go.transform.GetChild(0).GetComponent<UIEventListener>().enabled = false;
            }
        }
        if (checkenemycard == "Two Pairs")
        {
            for (int i = enemycardlist.Count - 1; i >= 0; i--)
            {
                if (pos[0] == i)
                {
                    for (int j = duchangenemyroot.transform.childCount - 1; j >= 0; j--)
                    {
                        if (enemycardlist[i] == duchangenemyroot.transform.GetChild(j).gameObject)
                        {
                            DestroyImmediate(duchangenemyroot.transform.GetChild(j).gameObject);

                        }
                    }
                    enemycardlist.Remove(enemycardlist[i]);
                }
            }
            GameObject go = Instantiate(paim, duchangenemyroot.transform);
            go.GetComponent<pai>().Type = Random.Range(0, 4);
            go.GetComponent<pai>().Num = Random.Range(0, 13);
            go.GetComponent<UILabel>().text = "";
            enemycardlist.Add(go);
            go.transform.GetChild(0).GetComponent<UIEventListener>().enabled = false;
        }
        if (checkenemycard == "Zilch")
        {

            for (int i = enemycardlist.Count - 1; i >= 0; i--)
            {
                for (int j = duchangenemyroot.transform.childCount - 1; j >= 0; j--)
                {
                    if (enemycardlist[i] == duchangenemyroot.transform.GetChild(j).gameObject)
                    {
                        DestroyImmediate(duchangenemyroot.transform.GetChild(j).gameObject);

                    }
                }
                enemycardlist.Remove(enemycardlist[i]);
            }
            for (int i = 0; i < 5; i++)
            {
                GameObject go = Instantiate(paim, duchangenemyroot.transform);
                go.GetComponent<pai>().Type = Random.Range(0, 4);
                go.GetComponent<pai>().Num = Random.Range(0, 13);
                go.GetComponent<UILabel>().text = "";
                enemycardlist.Add(go);
                go.transform.GetChild(0).GetComponent<UIEventListener>().enabled = false;
            }

        }


        // The result is not read; the call only leaves pos matching the dealer's final hand.
        checkcard(enemycardlist);
        duchangmyroot.Reposition();
        duchangenemyroot.Reposition();
    }
    /// <summary>
    /// Scores both hands by category alone, from Royal Flush 10 down to Zilch 1. A higher score
    /// pays twice the stake and adds it to the winnings total, a tie offers a new deal on the stake
    /// already paid, and a loss pays nothing; then the dealer's cards are turned face up.
    /// </summary>
    public void opencard()//开牌,完成游戏
    {
        opencardbtn.SetActive(false);
        duchangresult.text = "我方：" + checkcard(mycardlist) + "\n庄家：" + checkcard(enemycardlist);
        int mypoint = 0;
        string mycard = checkcard(mycardlist);
        switch (mycard)
        {
            case "Royal Flush":
                mypoint = 10;
                break;
            case "Straight Flush":
                mypoint = 9;
                break;
            case "Four of a Kind":
                mypoint = 8;
                break;
            case "Fullhouse":
                mypoint = 7;
                break;
            case "Flush":
                mypoint = 6;
                break;
            case "Straight":
                mypoint = 5;
                break;
            case "Three of a kind":
                mypoint = 4;
                break;
            case "Two Pairs":
                mypoint = 3;
                break;
            case "One Pair":
                mypoint = 2;
                break;
            case "Zilch":
                mypoint = 1;
                break;
        }
        int enpoint = 0;
        string enemycard = checkcard(enemycardlist);
        switch (enemycard)
        {
            case "Royal Flush":
                enpoint = 10;
                break;
            case "Straight Flush":
                enpoint = 9;
                break;
            case "Four of a Kind":
                enpoint = 8;
                break;
            case "Fullhouse":
                enpoint = 7;
                break;
            case "Flush":
                enpoint = 6;
                break;
            case "Straight":
                enpoint = 5;
                break;
            case "Three of a kind":
                enpoint = 4;
                break;
            case "Two Pairs":
                enpoint = 3;
                break;
            case "One Pair":
                enpoint = 2;
                break;
            case "Zilch":
                enpoint = 1;
                break;
        }

        // Ranks inside a category are not compared, so two One Pair hands always tie.
        if (mypoint > enpoint)
        {
            duchangmsg.text = "我方赢,获得" + moneychange(duchangmoney * 2);
            duchangclose.SetActive(true);
            mypro.money += duchangmoney * 2;
            updatemyproshow();
            updateduzi();
            nowjiangchi += (duchangmoney * 2);
        }
        else if (mypoint == enpoint)
        {
            duchangmsg.text = "平局,重新发牌";
            fapaibtn.SetActive(true);
        }
        else
        {
            duchangmsg.text = "庄家赢";
            duchangclose.SetActive(true);
        }
        foreach (var item in enemycardlist)
        {
            switch (item.GetComponent<pai>().Type)
            {
                case 0:
                    item.GetComponent<UILabel>().text = "黑桃";
                    break;
                case 1:
                    item.GetComponent<UILabel>().text = "红桃";
                    break;
                case 2:
                    item.GetComponent<UILabel>().text = "方块";
                    break;
                case 3:
                    item.GetComponent<UILabel>().text = "梅花";
                    break;
            }
            if (item.GetComponent<pai>().Num <= 9)
            {
                item.GetComponent<UILabel>().text += item.GetComponent<pai>().Num + 1;
            }
            else
            {
                switch (item.GetComponent<pai>().Num)
                {
                    case 10:
                        item.GetComponent<UILabel>().text += "J";
                        break;
                    case 11:
                        item.GetComponent<UILabel>().text += "Q";
                        break;
                    case 12:
                        item.GetComponent<UILabel>().text += "K";
                        break;
                }
            }
        }
        savemypro();
        savejiangchi();


    }
    void updateduzi()
    {
        jiangchi.text = "奖池:" + nowjiangchi + "/" + maxjiangchi;
    }
    /// <summary>
    /// Sleeping just starts the next day.
    /// </summary>
    public void sleep()
    {
        nextday();
    }
    /// <summary>
    /// Advances a day: resets chats and the discount, costs 3 food, restores 30 hp plus soul 2's
    /// bonus and refills act, then charges hunger, unlocks buttons on days 1, 3 and 5 and shows the
    /// day summary, or story 55 when life is gone.
    /// </summary>
    void nextday()
    {
        mypro.day += 1;
        chatnum = 0;
        int recovernum = 30;
        isdazhe = false;
        foreach (var item in soulolist)
        {
            int id = int.Parse(item["id"].ToString());
            int x = 0;
            int num = int.Parse(item["num"].ToString());
            int numadd = int.Parse(item["numadd"].ToString());
            foreach (var item2 in soullist)
            {
                if (int.Parse(item2["id"].ToString()) == 2 && id == 2)
                {
                    x = int.Parse(item2["lv"].ToString());
                    if (x >= 1)
                    {
                        // This bonus uses lv rather than lv - 1: num 5, numadd 3 and lv 2 give 30
                        // + 11 = 41.
                        recovernum += num + numadd * x;
                    }

                }
            }
        }
        int nowfood = mypro.food;
        mypro.food -= 3;
        mypro.hp += recovernum;
        mypro.act = mypro.bact + mypro.eact;
        // Always two entries, so the summary prints two lines; without hunger the second stays
        // null.
        string[] returnstring = new string[2];
        returnstring[0] = "天数+1,食物-3,血量+" + recovernum + ",行动力恢复";
        // Hunger costs 3 minus the food held before the meal: with 1 food left, food goes to -2
        // and life drops by 2, and updatemyproshow then sets food back to 0.
        if (mypro.food <= 0 && nowfood <= 2)
        {
            returnstring[1] = "因为饥饿导致生命-" + (3 - nowfood) + ",生命为0时,游戏失败";
            mypro.life -= 3 - nowfood;
        }
        updatemyproshow();
        if (mypro.day == 1)
        {
            mainbtnlist[2] = true;
            mainbtnlist[3] = true;
        }
        if (mypro.day == 3)
        {
            mainbtnlist[1] = true;
        }
        if (mypro.day == 5)
        {
            mainbtnlist[5] = true;
        }
        eventgrp.SetActive(true);
        NGUITools.DestroyChildren(eventroot.transform);
        NGUITools.DestroyChildren(eventchoseroot.transform);
        updateshop();
        eventclose.gameObject.SetActive(false);
        eventnextpage.gameObject.SetActive(false);
        // eventid 0 makes the summary end with the close button instead of choices.
        eventid = 0;
        if (mypro.life > 0)
        {
            StartCoroutine("nextdayxc", returnstring);
            updatemainbtn();
            savemypro();
            saveanniu();
            savechat();
            savedazhe();
        }
        else
        {
            jubenid = 55;
            createjuben();
        }
    }
    IEnumerator nextdayxc(string[] jblist)//日常循环
    {
        for (int i = 0; i < jblist.Length; i++)
        {
            GameObject go = Instantiate(jubenm, eventroot.transform);
            go.GetComponent<UILabel>().text = jblist[i];
            eventroot.Reposition();
            if (i == jblist.Length - 1)
            {
                // This stops every coroutine running on this object, including any story or battle
                // delay coroutine still waiting.
                StopAllCoroutines();
                if (eventid == 0)
                {
                    eventclose.gameObject.SetActive(true);
                    eventclose.gameObject.GetComponent<TweenAlpha>().PlayForward();
                }
                else
                {
                    showeventchose();
                }

                break;
            }
            if ((i + 1) % 9 == 0)
            {
                eventstop = false;
                eventnextpage.SetActive(true);
                eventnextpage.gameObject.GetComponent<TweenAlpha>().PlayForward();
                yield return new WaitUntil(() => eventstop);
            }
            else
            {
                yield return new WaitForSeconds(jubendelay);
            }
        }
    }

    /// <summary>
    /// Makes one button per '&amp;'-separated choice of the current event; each button's child is
    /// named by its text, which eventclickchose matches.
    /// </summary>
    void showeventchose()
    {
        string[] chose = new string[0];
        foreach (var item in eventchoseolist)
        {
            if (item["id"].ToString() == eventid.ToString())
            {
                chose = item["chose"].ToString().Split('&');
            }
        }
        for (int i = 0; i < chose.Length; i++)
        {
            GameObject go = Instantiate(chosem, eventchoseroot.transform);
            go.GetComponent<UILabel>().text = chose[i];
            go.transform.GetChild(0).name = chose[i];
            UIEventListener.Get(go.transform.GetChild(0).gameObject).onClick = eventclickchose;
        }
        eventchoseroot.Reposition();
    }

    /// <summary>
    /// Acts on the chosen event option by its text: walk choices lead through events 1 to 4 or give
    /// a random small reward, trades turn materials into food, some choices risk a fight, and "看看"
    /// plays an ad rewarded by advgetitem. Everything ends with savedata.
    /// </summary>
    void eventclickchose(GameObject go)
    {
        playmusic(tapmap3);
        if (go.name == "向左走")
        {
            if (eventid == 1)
            {
                eventid = 2;
                initevent();
            }
            else if (eventid == 2)
            {
                eventid = 3;
                initevent();
            }
            else if (eventid == 3)
            {
                // Random.Range(0, 4) yields 0 to 3, one per reward; money is 1 to 49 here and 1 to
                // 99 for event 2's right path.
                int x = Random.Range(0, 4);
                switch (x)
                {
                    case 0:
                        int y = Random.Range(1, 50);
                        mypro.money += y;
                        updatemyproshow();
                        tips("获得" + moneychange(y), 1);
                        break;
                    case 1:
                        additem(1, 2);
                        tips("粗布+2", 1);
                        break;
                    case 2:
                        additem(2, 2);
                        tips("铁片+2", 1);
                        break;
                    case 3:
                        addfood(1, 2);
                        tips("树果+2", 1);
                        break;
                }
                eventgrp.SetActive(false);
            }

        }
        if (go.name == "向右走")
        {
            if (eventid == 1)
            {
                int x = Random.Range(0, 4);
                switch (x)
                {
                    case 0:
                        int y = Random.Range(1, 50);
                        mypro.money += y;
                        updatemyproshow();
                        tips("获得" + moneychange(y), 1);
                        break;
                    case 1:
                        additem(1, 2);
                        tips("粗布+2", 1);
                        break;
                    case 2:
                        additem(2, 2);
                        tips("铁片+2", 1);
                        break;
                    case 3:
                        addfood(1, 2);
                        tips("树果+2", 1);
                        break;
                }
                eventgrp.SetActive(false);

            }
            else if (eventid == 2)
            {
                int x = Random.Range(0, 4);
                switch (x)
                {
                    case 0:
                        int y = Random.Range(1, 100);
                        mypro.money += y;
                        updatemyproshow();
                        tips("金钱+" + y, 1);
                        break;
                    case 1:
                        additem(1, 2);
                        tips("粗布+2", 1);
                        break;
                    case 2:
                        additem(2, 2);
                        tips("铁片+2", 1);
                        break;
                    case 3:
                        addfood(1, 2);
                        tips("树果+2", 1);
                        break;
                }
                eventgrp.SetActive(false);
            }
            else if (eventid == 3)
            {
                eventid = 4;
                initevent();
            }
        }
        if (go.name == "离开")
        {
            eventgrp.SetActive(false);
        }
        if (go.name == "赶走")
        {
            eventgrp.SetActive(false);
        }
        if (go.name == "家族之证*5")
        {
            // Trades 5 of material 14 for food 9; the count is read first and the entry is lowered
            // only when it covers the price.
            int sucainum = 0;
            foreach (var item in itemlist)
            {
                if (item["id"].ToString() == "14")
                {
                    sucainum = int.Parse(item["num"].ToString());
                }
            }
            if (sucainum >= 5)
            {
                foreach (var item in itemlist)
                {
                    if (item["id"].ToString() == "14")
                    {
                        item["num"] = sucainum - 5;
                    }
                }
                addfood(9, 1);
                tips("获得朱红果*1,剩余家族之证*" + (sucainum - 5));
            }
            else
            {
                tips("家族之证不足,拥有*" + sucainum);
            }
        }
        // Trades 1 of material 15 for food 11.
        if (go.name == "长老之证*1")
        {
            int sucainum = 0;
            foreach (var item in itemlist)
            {
                if (item["id"].ToString() == "15")
                {
                    sucainum = int.Parse(item["num"].ToString());
                }
            }
            if (sucainum >= 1)
            {
                foreach (var item in itemlist)
                {
                    if (item["id"].ToString() == "15")
                    {
                        item["num"] = sucainum - 1;
                    }
                }
                addfood(11, 1);
                tips("获得十全大补丸1,剩余长老之证*" + (sucainum - 1));
            }
            else
            {
                tips("长老之证不足");
            }
        }
        // Trades 20 of material 13 for food 10.
        if (go.name == "绿发*20")
        {
            int sucainum = 0;
            foreach (var item in itemlist)
            {
                if (item["id"].ToString() == "13")
                {
                    sucainum = int.Parse(item["num"].ToString());
                }
            }
            if (sucainum >= 20)
            {
                foreach (var item in itemlist)
                {
                    if (item["id"].ToString() == "13")
                    {
                        item["num"] = sucainum - 20;
                    }
                }
                addfood(10, 1);
                tips("获得深蓝果*1,剩余绿发*" + (sucainum - 20));
            }
            else
            {
                tips("绿发不足,拥有*" + sucainum);
            }
        }
        if (go.name == "拿走")
        {
            // Half the time the event money is paid; otherwise enemy 44 attacks.
            int x = Random.Range(0, 2);
            if (x == 0)
            {
                mypro.money += dianluomoney;
                updatemyproshow();
                tips(moneychange(dianluomoney));
                eventgrp.SetActive(false);
            }
            else
            {
                initenemy(44);
                eventgrp.SetActive(false);
            }
        }
        if (go.name == "搞一搞")
        {
            // Costs 200 and doubles current act, which may go past the maximum until the next
            // refill.
            if (mypro.money >= 200)
            {
                mypro.money -= 200;
                mypro.act *= 2;
                updatemyproshow();
                eventgrp.SetActive(false);
            }
            else
            {
                tips("金钱不足");
            }

        }
        if (go.name == "采摘")
        {
            // One in seven picks starts a fight with enemy 46; the rest give 3 of food 1.
            int x = Random.Range(0, 7);
            if (x == 0)
            {
                initenemy(46);
                eventgrp.SetActive(false);
            }
            else
            {
                addfood(1, 3);
                tips("树果+3", 1);
                eventgrp.SetActive(false);
            }
        }
        if (go.name == "吃一个")
        {
            // Costs 20; one time in five enemy 45 appears, otherwise food +3 and hp +100, both
            // clamped by updatemyproshow.
            if (mypro.money >= 20)
            {
                mypro.money -= 20;
                if (Random.Range(0, 5) == 0)
                {
                    initenemy(45);
                    eventgrp.SetActive(false);
                }
                else
                {
                    mypro.food += 3;
                    mypro.hp += 100;
                    tips("食物+3,血量+100");
                    eventgrp.SetActive(false);
                    updatemyproshow();
                }
            }
            else
            {
                tips("金钱不足");
            }
        }
        if (go.name == "逛逛")
        {
            openshop();
        }
        if (go.name == "进洞")
        {
            // The cave needs equipment 15 at lv 1 or more and starts the fight chain at enemy 57.
            bool haveequip = false;
            foreach (var item in equiplist)
            {
                if (item["id"].ToString() == "15" && int.Parse(item["lv"].ToString()) >= 1)
                {
                    haveequip = true;
                }
            }
            if (haveequip)
            {
                initenemy(57);
            }
            else
            {
                tips("缺少地狱通行证");
            }
        }
        if (go.name == "看看")
        {
            Together.TGSDK.ShowAd("YOUR_GET_ITEM_SCENE_ID");
        }
        savedata();
    }
    /// <summary>
    /// Clears the shown page and releases nextdayxc to print the next nine lines.
    /// </summary>
    public void nextevent()
    {
        NGUITools.DestroyChildren(eventroot.transform);
        eventnextpage.gameObject.SetActive(false);
        eventstop = true;
    }
    /// <summary>
    /// Closing the day summary can start story instead: on day 1, 3 and 5 the tutorial rows follow
    /// 1 to 2, 2 to 3 and 3 to 4 when jubenid matches. After day 13 there is a one in ten chance of
    /// event 5 or 7; otherwise the panel just closes.
    /// </summary>
    public void closeevent()//关闭日常页面
    {
        if (mypro.day == 1)
        {
            if (jubenid == 1)
            {
                jubenid = 2;
                createjuben();
                eventgrp.SetActive(false);
                savedata();
                return;
            }
        }
        if (mypro.day == 3)
        {
            if (jubenid == 2)
            {
                jubenid = 3;
                createjuben();
                eventgrp.SetActive(false);
                savedata();
                return;
            }
        }
        if (mypro.day == 5)
        {
            if (jubenid == 3)
            {
                jubenid = 4;
                createjuben();
                eventgrp.SetActive(false);
                savedata();
                return;
            }
        }
        if (mypro.day > 13)
        {
            if (Random.Range(1, 11) == 1)
            {
                int[] eventlist = { 5, 7 };
                eventid = eventlist[Random.Range(0, eventlist.Length)];
                initevent();
            }
            else
            {
                eventgrp.SetActive(false);
            }
        }
        else
        {
            eventgrp.SetActive(false);
        }
        // The fades are rewound so the buttons fade in again next time; the story branches above
        // return before reaching this.
        eventclose.GetComponent<TweenAlpha>().ResetToBeginning();
        eventnextpage.GetComponent<TweenAlpha>().ResetToBeginning();
    }
    /// <summary>
    /// 生成剧本
    /// </summary>
    void createjuben()
    {
        // Opens the story panel, clears the old lines and choices, and starts jubenxc with the
        // current row's '&'-separated lines.
        jubengrp.SetActive(true);
        NGUITools.DestroyChildren(jubenroot.transform);
        NGUITools.DestroyChildren(choseroot.transform);
        jubenclose.gameObject.SetActive(false);
        jubennextpage.gameObject.SetActive(false);

        foreach (var item in jubenolist)
        {
            if (item["id"].ToString() == jubenid.ToString())
            {
                string[] juben = item["des"].ToString().Split('&');
                StartCoroutine("jubenxc", juben);
            }
        }
    }
    /// <summary>
    /// Same pacing as nextdayxc with one second more between lines; on the last line it shows the
    /// row's choices, or the close button when chose is "无".
    /// </summary>
    IEnumerator jubenxc(string[] jblist)//协程生成剧本
    {
        for (int i = 0; i < jblist.Length; i++)
        {
            GameObject go = Instantiate(jubenm, jubenroot.transform);
            go.GetComponent<UILabel>().text = jblist[i];
            jubenroot.Reposition();
            if (i == jblist.Length - 1)
            {
                StopAllCoroutines();
                foreach (var item in jubenolist)
                {
                    if (item["id"].ToString() == jubenid.ToString())
                    {
                        if (item["chose"].ToString() != "无")
                        {
                            showchose();
                            break;
                        }
                        else
                        {
                            jubenclose.gameObject.SetActive(true);
                            jubenclose.gameObject.GetComponent<TweenAlpha>().PlayForward();
                        }
                    }
                }
                break;
            }
            if ((i + 1) % 9 == 0)
            {
                jubenstop = false;
                jubennextpage.gameObject.SetActive(true);
                jubennextpage.gameObject.GetComponent<TweenAlpha>().PlayForward();
                yield return new WaitUntil(() => jubenstop);
            }
            else
            {
                yield return new WaitForSeconds(jubendelay + 1f);
            }
        }
    }
    /// <summary>
    /// Clears the shown page and releases jubenxc for the next nine lines.
    /// </summary>
    public void nextjuben()//下一页
    {
        NGUITools.DestroyChildren(jubenroot.transform);
        jubennextpage.gameObject.SetActive(false);
        jubenstop = true;
    }
    /// <summary>
    /// Acts on the story just closed by jubenid: it hands out items, starts fights, moves the
    /// chapter or destination with a save and backup, or plays a follow-up row. The checks run in
    /// sequence, so a row that sets a later id can also trigger that id's block in the same call.
    /// </summary>
    public void closejuben()//关闭剧本
    {
        jubengrp.SetActive(false);
        jubenclose.GetComponent<TweenAlpha>().ResetToBeginning();
        jubennextpage.GetComponent<TweenAlpha>().ResetToBeginning();
        if (jubenid == 4)
        {
            addfood(2, 1);
            tips("获得【烤鸡】*1");
            savefood();
        }
        if (jubenid == 5)
        {
            initenemy(34);
        }
        if (jubenid == 6)
        {
            chapter = 1;
            mudidi = 2;
            updatemudidi();
            updatemyproshow();
            savedata();
            backup();
        }
        if (jubenid == 9)
        {
            initenemy(48);
        }
        if (jubenid == 11)
        {
            mainbtnlist[0] = true;
            mudidi = 4;
            updatemudidi();
            updatemyproshow();
            updatemainbtn();
            savedata();
            backup();
        }
        if (jubenid == 13)
        {
            initenemy(51);
        }
        if (jubenid == 41 || jubenid == 42)
        {
            jubenid = 15;
            createjuben();
        }
        if (jubenid == 16)
        {
            initenemy(7);
        }
        // Story 17 becomes 18 here, and the block for 18 right below then runs at once as well,
        // moving to chapter 2 and destination 6.
        if (jubenid == 17)
        {
            jubenid = 18;
            createjuben();
        }
        if (jubenid == 18)
        {


            chapter = 2;
            mainbtnlist[6] = true;
            mainbtnlist[7] = true;
            mudidi = 6;
            updatemudidi();
            updatemyproshow();
            updatemainbtn();
            savedata();
            backup();
        }
        if (jubenid == 19)
        {
            initenemy(36);
        }
        if (jubenid == 21)
        {
            mudidi = 7;
            updatemudidi();
            updatemyproshow();
            savedata();
            backup();
        }
        if (jubenid == 22)
        {
            mainbtnlist[0] = false;
            mainbtnlist[7] = false;
            mudidi = 8;
            updatemudidi();
            updatemyproshow();
            updatemainbtn();
            savedata();
            backup();
        }
        if (jubenid == 23)
        {
            initenemy(52);
        }
        if (jubenid == 53)
        {
            jubenid = 23;
            mudidi = 9;
            updatemudidi();
            updatemyproshow();
            addfood(7, 1);
            tips("获得【人参】*1");
            savedata();
            backup();
        }
        if (jubenid == 24)
        {
            initenemy(5);
        }
        // Choices 43 and 44 both lead to row 26, and the block for 26 below then moves to chapter
        // 3 and destination 10 in the same call.
        if (jubenid == 43 || jubenid == 44)
        {
            jubenid = 26;
            createjuben();
        }
        if (jubenid == 26)
        {
            chapter = 3;
            mudidi = 10;
            updatemainbtn();
            updatemudidi();
            updatemyproshow();
            savedata();
            backup();
        }
        if (jubenid == 27)
        {
            initenemy(53);
        }
        // Row 28 leads to row 29, and the block for 29 right below then starts the fight with
        // enemy 54 in the same call.
        if (jubenid == 28)
        {
            jubenid = 29;
            createjuben();
        }
        if (jubenid == 29)
        {
            initenemy(54);
        }
        if (jubenid == 30)
        {
            mudidi = 12;
            mainbtnlist[7] = true;
            mainbtnlist[8] = true;
            mainbtnlist[0] = true;
            mainbtnlist[9] = false;
            updatemudidi();
            updatemyproshow();
            updatemainbtn();
            savedata();
            backup();
        }
        if (jubenid == 31)
        {
            initenemy(55);
        }
        if (jubenid == 54)
        {
            jubenid = 31;
            mudidi = 13;
            chapter = 4;
            updatemudidi();
            updatemyproshow();
            savedata();
            backup();
        }
        if (jubenid == 33)
        {
            initenemy(56);
        }
        if (jubenid == 45 || jubenid == 46)
        {
            jubenid = 33;
            createjuben();
        }
        if (jubenid == 34)
        {
            mudidi = 14;
            updatemudidi();
            updatemyproshow();
            savedata();
            backup();
        }
        if (jubenid == 35)
        {
            initenemy(37);
        }
        if (jubenid == 36)
        {
            mudidi = 15;
            updatemudidi();
            updatemyproshow();
            savedata();
            backup();
        }
        if (jubenid == 37)
        {
            initenemy(39);
        }
        if (jubenid == 39)
        {
            initenemy(64);
        }
        if (jubenid == 38)
        {
            jubenid = 51;
            createjuben();
        }
    }
    /// <summary>
    /// Makes one button per '&amp;'-separated choice of the current story row, each named by its
    /// text for clickchose.
    /// </summary>
    void showchose()
    {
        string[] chose = new string[0];
        foreach (var item in jubenolist)
        {
            if (item["id"].ToString() == jubenid.ToString())
            {
                chose = item["chose"].ToString().Split('&');
            }
        }
        for (int i = 0; i < chose.Length; i++)
        {
            GameObject go = Instantiate(chosem, choseroot.transform);
            go.GetComponent<UILabel>().text = chose[i];
            go.transform.GetChild(0).name = chose[i];
            UIEventListener.Get(go.transform.GetChild(0).gameObject).onClick = clickchose;
        }
        choseroot.Reposition();
    }
    /// <summary>
    /// Acts on a story choice by its text: paying or refusing the toll, stat boosts and material
    /// gifts that lead to a follow-up row, returning to the title, or the revive ad.
    /// </summary>
    void clickchose(GameObject go)
    {
        if (go.name == "给10块")
        {
            // 1000 units is 10元 as moneychange counts it, which the label states.
            if (mypro.money >= 1000)
            {
                mypro.money -= 1000;
                updatemyproshow();
                tips("金钱-10元", 1);
                jubengrp.SetActive(false);
            }
            else
            {
                tips("金钱不足", 1);
            }

        }
        if (go.name == "不给")
        {
            jubengrp.SetActive(false);
            initenemy(43);
        }
        if (go.name == "来按摩(金钱-2元)")
        {
            if (mypro.money >= 200)
            {
                mypro.money -= 200;
                addfood(5, 2);
                updatemyproshow();
                tips("金钱-2元,大补药+2", 1);
                jubenid = 41;
                createjuben();
            }
            else
            {
                tips("金钱不足", 1);
            }
        }
        if (go.name == "找工作(金钱+2元)")
        {
            mypro.money += 200;
            updatemyproshow();
            tips("金钱+2元", 1);
            jubenid = 42;
            createjuben();
        }
        if (go.name == "开门")
        {
            mypro.batk += 10;
            updatemyproshow();
            tips("力量+10", 1);
            jubenid = 21;
            createjuben();
        }
        if (go.name == "不开")
        {
            mypro.bdef += 10;
            updatemyproshow();
            tips("防御+10", 1);
            jubenid = 21;
            createjuben();
        }
        if (go.name == "杀")
        {
            additem(5, 1);
            tips("火狐皮+1", 1);
            jubenid = 43;
            createjuben();
        }
        if (go.name == "不杀")
        {
            additem(6, 1);
            tips("妖狐尾+1", 1);
            jubenid = 44;
            createjuben();
        }
        if (go.name == "房间号")
        {
            mypro.batk += 50;
            updatemyproshow();
            tips("力量+50", 1);
            jubenid = 45;
            createjuben();
        }
        if (go.name == "警员号")
        {
            mypro.bdef += 50;
            updatemyproshow();
            tips("防御+50", 1);
            jubenid = 46;
            createjuben();
        }
        if (go.name == "走(伙伴效果消失)")
        {
            jubenid = 47;
            createjuben();
        }
        if (go.name == "不走")
        {
            jubenid = 48;
            createjuben();
        }
        // "返回" and "死亡" both go back to the title without saving.
        if (go.name == "返回")
        {
            battlegrp.SetActive(false);
            jubengrp.SetActive(false);
            eventgrp.SetActive(false);
            maingrp.SetActive(true);
        }
        if (go.name == "死亡")
        {
            battlegrp.SetActive(false);
            jubengrp.SetActive(false);
            eventgrp.SetActive(false);
            maingrp.SetActive(true);
        }
        if(go.name=="复活")
        {
            // The revive ad's reward runs restorebackup.
            Together.TGSDK.ShowAd("YOUR_REVIVE_SCENE_ID");
        }
    }
    /// <summary>
    /// Each small save writes one key into the given file, "auto" by default.
    /// </summary>
    void savemypro(string path = "auto")
    {
        ES3.Save("mypro", mypro, path);
    }
    void savexiulian(string path = "auto")
    {
        ES3.Save("xiuliannum", xiuliannum, path);
    }
    void savetansuo(string path = "auto")
    {
        ES3.Save("tansuonum", tansuonum, path);
    }
    void savetongguanred(string path = "auto")
    {
        ES3.Save("tongguanred", tongguanred, path);
    }
    void savechat(string path = "auto")
    {
        ES3.Save("chatnum", chatnum, path);
    }
    void savejiangchi(string path = "auto")
    {
        ES3.Save("nowjiangchi", nowjiangchi, path);
    }
    /// <summary>
    /// Writes the full game state; nothing is written while distance is 0.
    /// </summary>
    public void savedata(string path = "auto")
    {
        if (mypro.distance == 0)
        {
            return;
        }
        // Called without the path, so mypro always goes to "auto".
        savemypro();
        ES3.Save("chapter", chapter, path);
        ES3.Save("mudidi", mudidi, path);
        ES3.Save("jubenid", jubenid, path);
        savetansuo(path);
        savexiulian(path);
        savechat(path);
        savetongguanred(path);
        savejiangchi(path);
        saveitem(path);
        saveequip(path);
        savefood(path);
        savesoul(path);
        saveskill(path);
        saveanniu(path);
        savedazhe(path);
        savetujian(path);
    }
    void savedazhe(string path = "auto")
    {
        ES3.Save("isdazhe", isdazhe, path);
    }

    /// <summary>
    /// Owned entries are saved as JSON strings, one per entry; loadsave parses them back with
    /// JsonMapper.ToObject.
    /// </summary>
    void saveitem(string path = "auto")
    {
        List<string> itemjsonlist = new List<string>();
        foreach (var item in itemlist)
        {
            itemjsonlist.Add(item.ToJson());
        }
        ES3.Save("itemlist", itemjsonlist, path);
    }
    void saveequip(string path = "auto")
    {
        List<string> equipjsonlist = new List<string>();
        foreach (var item in equiplist)
        {
            equipjsonlist.Add(item.ToJson());
        }
        ES3.Save("equiplist", equipjsonlist, path);
    }
    void savefood(string path = "auto")
    {
        List<string> foodjsonlist = new List<string>();
        foreach (var item in foodlist)
        {
            foodjsonlist.Add(item.ToJson());
        }
        ES3.Save("foodlist", foodjsonlist, path);
    }
    void savesoul(string path = "auto")
    {
        List<string> souljsonlist = new List<string>();
        foreach (var item in soullist)
        {
            souljsonlist.Add(item.ToJson());
        }
        ES3.Save("soullist", souljsonlist, path);
    }  
    void saveskill(string path = "auto")
    {
        List<string> skilljsonlist = new List<string>();
        foreach (var item in skilllist)
        {
            skilljsonlist.Add(item.ToJson());
        }
        ES3.Save("skilllist", skilljsonlist, path);
    }
    void saveanniu(string path = "auto")
    {
        ES3.Save("mainbtn", mainbtnlist, path);
    }
    /// <summary>
    /// Writes to "back" whatever path is passed, so the bestiary is kept apart from "auto" and its
    /// backups.
    /// </summary>
    void savetujian(string path = "auto")
    {
        ES3.Save("tujianlist", tujianlist,"back");
    }

    /// <summary>
    /// Copies the "auto" file aside; it is called after every story checkpoint that changes
    /// destination.
    /// </summary>
    void backup()
    {
        ES3.CreateBackup("auto");
    }
    /// <summary>
    /// Revive reward: closes the battle, story and event panels and reloads the last backup. Every
    /// backup call in this class follows a change of mudidi away from 1, so at destination 1 a new
    /// game starts through jianchinewgame instead.
    /// </summary>
    public void restorebackup()
    {
        battlegrp.SetActive(false);
        jubengrp.SetActive(false);
        eventgrp.SetActive(false);
        if (mudidi == 1)
        {
            jubenid = 1;
            jianchinewgame();
        }
        else
        {
            ES3.RestoreBackup("auto");
            loadsave();
        }
    }

    List<int> pos;
    /// <summary>
    /// Names a five-card poker hand from the pai suits and ranks, treating rank 0 as an ace only in
    /// the royal check. As a side effect it fills pos with the hand positions of unmatched ranks.
    /// It indexes num[0] to num[4] directly, so the list must hold five cards.
    /// </summary>
    string checkcard(List<GameObject> list)
    {
        List<int> type = new List<int>();
        List<int> num = new List<int>();
        pos = new List<int>();
        foreach (var item in list)
        {
            type.Add(item.GetComponent<pai>().Type);
            num.Add(item.GetComponent<pai>().Num);
        }
        bool isSameSuit = true; // 是否同花
        for (int i = 1; i < type.Count; ++i)
        {
            if (type[i] != type[i - 1])
            {
                isSameSuit = false;
                break;
            }
        }
        #region 排序
        //排序
        bool isConsecutive = true; //是否顺子
        // A bubble sort of the rank copy, ascending; list keeps its dealt order for the pos pass.
        for (int i = 0; i < num.Count - 1; ++i)
        {
            for (int j = 0; j < num.Count - i - 1; ++j)
            {
                if (num[j] > num[j + 1])
                {
                    int temp = num[j];
                    num[j] = num[j + 1];
                    num[j + 1] = temp;
                }
            }
        }
        #endregion
        // Sorted ranks 0, 9, 10, 11, 12 are A 10 J Q K: a royal flush in one suit, else a straight.
        if (num[0] == 0 && num[1] == 9 && num[2] == 10 && num[3] == 11 && num[4] == 12) return isSameSuit ? "Royal Flush" : "Straight";
        for (int i = 1; i < num.Count; ++i)
        {
            if (num[i] != num[i - 1] + 1)
            {
                isConsecutive = false;
                break;
            }
        }
        // A straight flush outranks the later checks, so it returns before the counts.
        if (isSameSuit)
        {
            if (isConsecutive)
                return "Straight Flush";
        }
        List<int> listnum = new List<int>();
        int x = 0;//相同个数
        int y = 0;//不同个数
        // Over the sorted ranks, x counts neighbours that match and y counts rank changes. Four 3s
        // and a 7 give x 3, y 1. Three 3s and two 7s also give x 3, y 1, but listnum [3, 3, 7] is
        // mixed, which marks a full house.
        for (int i = 1; i < num.Count; ++i)
        {
            if (num[i] == num[i - 1])
            {
                x++;
                listnum.Add(num[i]);
            }
            else
            {
                y++;
            }
        }
        // pos records the places in list, as dealt, of the cards whose rank no other card shares.
        for (int i = 0; i < list.Count; ++i)
        {
            // A rank whose first and last index in the sorted copy are the same appears once: for
            // dealt ranks 5, 3, 5, 9, 3 only position 3, the 9, is added.
            if (num.IndexOf(list[i].GetComponent<pai>().Num) == num.LastIndexOf(list[i].GetComponent<pai>().Num))
            {
                pos.Add(i);
            }
        }


        if (y == 1 && x == 3)
        {
            for (int i = 1; i < listnum.Count; ++i)
            {
                if (listnum[i] != listnum[i - 1])
                {
                    return "Fullhouse";
                }
            }
            return "Four of a Kind";

        }
        if (isSameSuit) return "Flush";
        if (isConsecutive) return "Straight";
        // Two pairs and three of a kind both give x 2, y 2: ranks 3 3 7 7 9 leave listnum [3, 7],
        // which is mixed and gives Two Pairs, while 3 3 3 7 9 leave [3, 3] and give Three of a
        // kind.
        if (y == 2 && x == 2)
        {
            for (int i = 1; i < listnum.Count; ++i)
            {
                if (listnum[i] != listnum[i - 1])
                {
                    return "Two Pairs";
                }
            }
            return "Three of a kind";
        }
        // One matching neighbour and three rank changes, as in 2 2 5 8 11, is one pair.
        if (x == 1 && y == 3)
        {
            return "One Pair";
        }
        return "Zilch";
    }
    /// <summary>
    /// Formats an amount of the smallest unit: 1234 gives 12元3毛4分, 56 gives 5毛6分 and 7 gives 7分.
    /// </summary>
    string moneychange(int m)
    {
        string money = "";
        int yuan = Mathf.FloorToInt(m / 100);
        int jiao = Mathf.FloorToInt((m % 100) / 10);
        int fen = (m % 100) % 10;
        if (yuan > 0)
        {
            money = "金钱:" + yuan + "元" + jiao + "毛" + fen + "分";
        }
        if (jiao > 0 && yuan <= 0)
        {
            money = "金钱:" + jiao + "毛" + fen + "分";
        }
        if (yuan <= 0 && jiao <= 0)
        {
            money = "金钱:" + fen + "分";
        }
        return money;
    }

    /// <summary>
    /// Builds a 12-character string by drawing each character from the 30 symbols listed.
    /// </summary>
    string getrandomid()
    {
        string[] str = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t" };
        string id = "";
        for (int i = 0; i < 12; i++)
        {
            id += str[Random.Range(0, str.Length)];
        }
        return id;
    }
    /// <summary>
    /// The bestiary opens only after the ad reward has set PlayerPrefs "tujian" to 1; until then
    /// the unlock prompt appears.
    /// </summary>
    public void opentujian()
    {
        if (PlayerPrefs.GetInt("tujian") != 1)
        {
            tujiantip.SetActive(true);
        }
        else
        {
            tujiangrp.SetActive(true);
            upatetujian();
        }
    }
    public void tujiansure()
    {
        Together.TGSDK.ShowAd("YOUR_BESTIARY_SCENE_ID");
    }
    public void tujiantipclose()
    {
        tujiantip.SetActive(false);
    }
    /// <summary>
    /// One entry per met enemy, in the order met, showing the table's name, attack, defence and hp.
    /// </summary>
    void upatetujian()
    {
        NGUITools.DestroyChildren(tujianroot.transform);
        foreach (var item in tujianlist)
        {
            GameObject go = Instantiate(tujianm, tujianroot.transform);
            foreach (var item2 in enemyolist)
            {
                if (item.ToString() == item2["id"].ToString())
                {
                    string nick = item2["nick"].ToString();
                    string atk = item2["atk"].ToString();
                    string def = item2["def"].ToString();
                    string hp = item2["hp"].ToString();
                    go.transform.GetChild(0).GetComponent<UILabel>().text = nick;
                    go.transform.GetChild(1).GetComponent<UILabel>().text = "力量:" + atk;
                    go.transform.GetChild(2).GetComponent<UILabel>().text = "防御:" + def;
                    go.transform.GetChild(3).GetComponent<UILabel>().text = "血量:" + hp;
                }
            }
        }
        tujianroot.Reposition();
    }
    public void closetujian()
    {
        tujiangrp.SetActive(false);
    }
    /// <summary>
    /// Ad reward: unlocks the bestiary for good until a new game resets the key, then opens it.
    /// </summary>
    void advtujian()
    {
        PlayerPrefs.SetInt("tujian", 1);
        tujiantipclose();
        opentujian();
    }
    public void shopdazhe()
    {
        Together.TGSDK.ShowAd("YOUR_SHOP_DISCOUNT_SCENE_ID");
    }
    /// <summary>
    /// Ad reward: halves shop prices until the next day and redraws the shop so the new prices
    /// show.
    /// </summary>
    void advshopdazhe()
    {
        isdazhe = true;
        savedazhe();
        updateshop();
    }
    /// <summary>
    /// Ad reward for "看看": one time in four food, chosen like exploration food, otherwise materials
    /// with exploration's chapter rules but without the soul or friendship bonuses.
    /// </summary>
    void advgetitem()
    {
        int getid = 0;
        int num = 0;
        string nick = "";
        if (Random.Range(0, 4) == 0)
        {
            getid = Random.Range(1, 5);
            if (getid == 2)
            {
                if (chapter == 1)
                {
                    if (Random.Range(0, 5) != 0)
                    {
                        getid = 1;
                    }
                }
                else
                {
                    getid = 1;
                }
            }
            foreach (var item in foodolist)
            {
                if (item["id"].ToString() == getid.ToString())
                {
                    nick = item["nick"].ToString();
                }
            }
            num = Random.Range(1, 3);
            addfood(getid, num);
        }
        else
        {
            if (chapter <= 1)
            {
                getid = Random.Range(1, 3);//获得1-2 素材
            }
            else
            {
                getid = Random.Range(1, 5);//获得1-4 素材
            }

            foreach (var item in itemolist)
            {
                if (item["id"].ToString() == getid.ToString())
                {
                    nick = item["nick"].ToString();
                }
            }

            if (chapter == 0)
            {
                num = Random.Range(1, 3);
            }
            if (chapter == 1)
            {
                num = Random.Range(2, 4);
            }
            if (chapter == 2)
            {
                num = Random.Range(1, 3);
            }
            if (chapter == 3)
            {
                num = Random.Range(1, 3);
            }
            if (chapter == 4)
            {
                num = Random.Range(2, 4);
            }
            additem(getid, num);
        }
        eventshow.GetComponent<UILabel>().text = "获得【" + nick + "】*" + num;
        tips("获得【" + nick + "】*" + num, 1);
        eventgrp.SetActive(false);
        savedata();
    }
    /// <summary>
    /// Type 1 prefixes the NGUI color code [4CFF54] for a green message; other types keep the
    /// label's default color.
    /// </summary>
    void tips(string des, int type = 0)
    {
        GameObject go = Instantiate(tipm, tiproot);
        go.GetComponent<UILabel>().text = des;
        if (type == 1)
        {
            go.GetComponent<UILabel>().text = "[4CFF54]" + des;
        }
    }
    public void closegrp(GameObject go)
    {
        go.SetActive(false);
    }
    public void opengrp(GameObject go)
    {
        go.SetActive(true);
    }
    public void playmusic(AudioClip bgm)
    {
        playaudio.PlayOneShot(bgm);
    }
    Initlist initlist = new Initlist();
    #region 自定义方法
    /// <summary>
    /// Cross product of p2 - p1 and p - p1; its sign tells which side of the line through p1 and p2
    /// the point p lies on.
    /// </summary>
    float GetCross(Vector2 p1, Vector2 p2, Vector2 p)
    {
        return (p2.x - p1.x) * (p.y - p1.y) - (p.x - p1.x) * (p2.y - p1.y);
    }
    /// <summary>
    /// p is inside the quad p1 p2 p3 p4 when it lies on the same side of each pair of opposite
    /// edges; for the unit square and p (0.5, 0.5) both products are 0.25, and a point on an edge
    /// gives 0 and still counts as inside.
    /// </summary>
    bool IsPointInMatrix(Vector2 p, Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        return GetCross(p1, p2, p) * GetCross(p3, p4, p) >= 0 && GetCross(p2, p3, p) * GetCross(p4, p1, p) >= 0;
    }

    #endregion
}
