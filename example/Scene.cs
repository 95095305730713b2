/*
 * Builds in code the object tree that main expects and drives it as the engine would. A "ui" root
 * holds one child per panel, a separate "prefabs" tree holds the row templates, and main's fields
 * are wired to both. A button is any object whose UIEventListener onClick calls a method of main;
 * the small builders (add, hidden, label, button, panel, row) all go through add. After
 * construction, start sends Start and runs frames. Each input then goes through click, which fires
 * a listener found by name or shown text and runs frames until the clock is idle, while screen
 * reads the tree back as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using LitJson;

/// <summary>
/// Unity's part of the game, built in code: the objects that a scene holds for main (panels,
/// labels, roots, prefabs, buttons and the inspector values), the frames and the clicks. The start
/// and the tests run main through it.
/// </summary>
public class Scene
{
    /// <summary>
    /// screen treats each direct child of root as a panel, and buttons searches only under root, so
    /// only objects below it can be seen or clicked.
    /// </summary>
    public GameObject root = new GameObject("ui");
    public main game;

    public Scene()
    {
        // Clock is static, so anything still waiting from an earlier Scene (such as a previous
        // test) would otherwise fire into this one's objects.
        Clock.clear();
        GameObject host = new GameObject("main");
        game = host.AddComponent<main>();
        main m = game;
        m.playaudio = host.AddComponent<AudioSource>();
        // Each public AudioClip field of main gets an object, so the clips that main hands to
        // PlayOneShot are never null.
        foreach (var field in typeof(main).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(m, new AudioClip());
        }
        m.jubenid = 1;
        m.mudidi = 1;
        m.jubendelay = 0.5f;
        // mapm is an empty array rather than null, so code that walks it finds nothing to do.
        m.mapm = new GameObject[0];

        m.maingrp = add("maingrp", root);
        m.startbtn = button("startbtn", m.maingrp, m.newgamesave, "开始游戏");
        m.continuebtn = button("continuebtn", m.maingrp, m.loadsave, "继续游戏");
        m.showcundanggrp = hidden("showcundanggrp", m.maingrp);
        label("cundangmsg", m.showcundanggrp, "已有存档,重新开始会删除存档");
        m.stilnew = button("stilnew", m.showcundanggrp, m.jianchinewgame, "重新开始");
        m.bukaiqi = button("bukaiqi", m.showcundanggrp, m.giveupnewgame, "返回");

        GameObject hud = add("hud", root);
        m.血量 = label("血量", hud);
        m.天数 = label("天数", hud);
        m.行动力 = label("行动力", hud);
        m.食物 = label("食物", hud);
        m.生命力 = label("生命力", hud);
        m.灵能 = label("灵能", hud);
        m.攻击 = label("攻击", hud);
        m.防御 = label("防御", hud);
        m.所在地 = label("所在地", hud);
        m.目的地 = label("目的地", hud);
        m.钱 = label("钱", hud);
        UILabel eventshow = label("eventshow", hud);
        eventshow.gameObject.AddComponent<TweenScale>();
        m.eventshow = eventshow.gameObject;
        m.tiproot = add("tiproot", hud).transform;
        m.mainbtn = new[]
        {
            button("openshop", hud, m.openshop, "商店"),
            button("openequip", hud, m.openequip, "装备"),
            button("tansuoqianjin", hud, m.tansuoqianjin, "探索"),
            button("openfood", hud, m.openfood, "食物"),
            button("showeventitem", hud, m.showeventitem, "前进"),
            button("sleep", hud, m.sleep, "睡觉"),
            button("opensoul", hud, m.opensoul, "灵能"),
            button("openfriend", hud, m.openfriend, "伙伴"),
            button("openskill", hud, m.openskill, "技能"),
            button("openduchang", hud, m.openduchang, "赌场")
        };
        // The main buttons start hidden, so neither buttons nor screen lists them until main
        // activates them.
        foreach (var go in m.mainbtn)
        {
            go.SetActive(false);
        }
        // These two are not stored in main and stay active from the start.
        button("xiulian", hud, m.xiulian, "修炼");
        button("opentujian", hud, m.opentujian, "图鉴");

        m.equipgrp = panel("equipgrp", "equipclose");
        m.equiproot = add<UITable>("equiproot", m.equipgrp);
        m.equipitemroot = add<UIGrid>("equipitemroot", m.equipgrp);
        // equipitemroot gets four labels, sucai0 to sucai3.
        for (int i = 0; i < 4; i++)
        {
            label("sucai" + i, m.equipitemroot.gameObject);
        }
        button("equipnext", m.equipgrp, m.equipnext, "下一页");
        button("equiplast", m.equipgrp, m.equiplast, "上一页");

        m.foodgrp = panel("foodgrp", "foodclose");
        m.foodroot = add<UITable>("foodroot", m.foodgrp);
        button("foodnext", m.foodgrp, m.foodnext, "下一页");
        button("foodlast", m.foodgrp, m.foodlast, "上一页");

        m.shopgrp = panel("shopgrp", "shopclose");
        m.shoproot = add<UITable>("shoproot", m.shopgrp);
        button("shopdazhe", m.shopgrp, m.shopdazhe, "看广告打折");

        m.skillgrp = panel("skillgrp", "skillclose");
        m.skillroot = add<UITable>("skillroot", m.skillgrp);
        button("skillnext", m.skillgrp, m.skillnext, "下一页");
        button("skilllast", m.skillgrp, m.skilllast, "上一页");

        m.soulgrp = panel("soulgrp", "soulclose");
        List<JsonData> soulrows = new List<JsonData>();
        new Initlist().loaditem("灵能", soulrows);
        m.soulm = soulrows.Select(row =>
        {
            // nick is created first, so it is child 0: shown falls back to a soul object's first
            // child, and a soul object has neither a label of its own nor a parent label.
            GameObject soul = add(row["nick"].ToString(), m.soulgrp);
            add<UILabel>("nick", soul);
            add<UISlider>("bar", soul);
            add<UI2DSprite>("mark", soul);
            return soul;
        }).ToArray();
        m.soulnick = label("soulnick", m.soulgrp);
        m.souldes = label("souldes", m.soulgrp);
        m.soulroot = add<UITable>("soulroot", m.soulgrp);
        button("souladd", m.soulgrp, m.souladd, "注入灵能");

        m.friendgrp = panel("friendgrp", "friendclose");
        m.friendroot = add<UITable>("friendroot", m.friendgrp);
        m.friendbtn = label("friendbtn", m.friendgrp);
        // friendbtn is a label field, so its listener is set here rather than through button, and
        // chat ignores the clicked object.
        UIEventListener.Get(m.friendbtn.gameObject).onClick = go => m.chat();
        m.chatroot = add<UITable>("chatroot", add<UIScrollView>("chatview", m.friendgrp).gameObject);

        m.jubengrp = hidden("jubengrp", root);
        m.jubenroot = add<UIGrid>("jubenroot", m.jubengrp);
        m.choseroot = add<UITable>("choseroot", m.jubengrp);
        // jubennextpage and jubenclose are labels with listeners because main stores them as
        // UILabel fields.
        m.jubennextpage = label("jubennextpage", m.jubengrp, "下一页");
        m.jubennextpage.gameObject.AddComponent<TweenAlpha>();
        UIEventListener.Get(m.jubennextpage.gameObject).onClick = go => m.nextjuben();
        m.jubenclose = label("jubenclose", m.jubengrp, "关闭");
        m.jubenclose.gameObject.AddComponent<TweenAlpha>();
        UIEventListener.Get(m.jubenclose.gameObject).onClick = go => m.closejuben();

        m.eventgrp = hidden("eventgrp", root);
        m.eventroot = add<UIGrid>("eventroot", m.eventgrp);
        m.eventchoseroot = add<UITable>("eventchoseroot", m.eventgrp);
        // With no text, eventnextpage has no label; its parent has none, and it has no children,
        // so shown reads child 0 of eventgrp, which is eventroot, a grid. It shows "", and screen
        // lists it by name.
        m.eventnextpage = button("eventnextpage", m.eventgrp, m.nextevent);
        m.eventnextpage.AddComponent<TweenAlpha>();
        m.eventclose = button("eventclose", m.eventgrp, m.closeevent);
        m.eventclose.AddComponent<TweenAlpha>();

        m.battlegrp = hidden("battlegrp", root);
        m.enemymsgnick = label("enemymsgnick", m.battlegrp);
        m.enemymsghp = label("enemymsghp", m.battlegrp);
        m.enemymsgroot = add<UIGrid>("enemymsgroot", m.battlegrp);
        m.attackbtn = button("attackbtn", m.battlegrp, m.attack, "攻击").transform;
        // escape gets an empty label: its shown text is "", so screen lists it by name until main
        // fills the label in.
        m.escape = button("escape", m.battlegrp, m.taopao, "").transform;
        m.skillbtn = button("skillbtn", m.battlegrp, m.openchoseskill, "技能").transform;
        m.buhuo = button("buhuo", m.battlegrp, m.tunshi, "吞噬").transform;
        // battleclose is kept as its UILabel, so main can change its text.
        m.battleclose = button("battleclose", m.battlegrp, m.closebattle, "离开").GetComponent<UILabel>();
        m.choseskillgrp = hidden("choseskillgrp", m.battlegrp);
        m.choseskillroot = add<UITable>("choseskillroot", m.choseskillgrp);
        // This cancel button closes only the nested skill chooser; battlegrp stays open.
        button("choseskillclose", m.choseskillgrp, () => m.closegrp(m.choseskillgrp), "取消");

        m.tujiantip = hidden("tujiantip", root);
        label("tujiantipmsg", m.tujiantip, "观看广告后开启图鉴");
        button("tujiansure", m.tujiantip, m.tujiansure, "观看");
        button("tujiantipclose", m.tujiantip, m.tujiantipclose, "取消");
        m.tujiangrp = hidden("tujiangrp", root);
        m.tujianroot = add<UITable>("tujianroot", m.tujiangrp);
        button("closetujian", m.tujiangrp, m.closetujian, "关闭");

        m.duchanggrp = hidden("duchanggrp", root);
        m.jiangchi = label("jiangchi", m.duchanggrp);
        m.duchangmsg = label("duchangmsg", m.duchanggrp);
        m.duchangenemyroot = add<UIGrid>("duchangenemyroot", m.duchanggrp);
        m.duchangmyroot = add<UIGrid>("duchangmyroot", m.duchanggrp);
        m.duchangresult = label("duchangresult", m.duchanggrp);
        m.yiyuan = button("yiyuan", m.duchanggrp, m.yiyuanchang, "1元场");
        m.wuyuan = button("wuyuan", m.duchanggrp, m.wuyuanchang, "5元场");
        m.huanpai = button("huanpai", m.duchanggrp, m.changecard, "换牌");
        m.opencardbtn = button("opencardbtn", m.duchanggrp, m.opencard, "开牌");
        m.fapaibtn = button("fapaibtn", m.duchanggrp, m.fapai, "发牌");
        m.duchangclose = button("duchangclose", m.duchanggrp, m.closeduchang, "离开");

        // The prefab tree is outside root, so its templates are neither listed nor clickable; main
        // copies them under its roots with Instantiate.
        GameObject prefabs = new GameObject("prefabs");
        // Each row prefab gets the fixed child order that row builds: title, msg, btn, cost.
        m.equipm = row("equipm", prefabs);
        m.foodm = row("foodm", prefabs);
        m.shopm = row("shopm", prefabs);
        m.skillm = row("skillm", prefabs);
        m.friendm = label("friendm", prefabs).gameObject;
        m.jubenm = label("jubenm", prefabs).gameObject;
        m.enemymsgm = label("enemymsgm", prefabs).gameObject;
        m.tipm = label("tipm", prefabs).gameObject;
        m.chosem = label("chosem", prefabs).gameObject;
        // The "click" child has no label of its own, so once a copy sits under a root, shown falls
        // back to its parent and shows the choice text.
        add("click", m.chosem);
        m.choseskillm = label("choseskillm", prefabs).gameObject;
        add("click", m.choseskillm);
        m.tujianm = add("tujianm", prefabs);
        for (int i = 0; i < 4; i++)
        {
            label("msg" + i, m.tujianm);
        }
        m.paim = label("paim", prefabs).gameObject;
        m.paim.AddComponent<pai>();
        // Get adds a listener whose onClick is null. buttons ignores it until something sets
        // onClick, and Instantiate copies that field along with the component.
        UIEventListener.Get(add("click", m.paim));
    }

    /// <summary>
    /// Setting parent appends go as the last child, so tree order is creation order.
    /// </summary>
    GameObject add(string name, GameObject under)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = under.transform;
        return go;
    }

    T add<T>(string name, GameObject under) where T : Component, new()
    {
        return add(name, under).AddComponent<T>();
    }

    /// <summary>
    /// An inactive object makes activeInHierarchy false for its whole subtree, so its children are
    /// neither shown nor clickable.
    /// </summary>
    GameObject hidden(string name, GameObject under)
    {
        GameObject go = add(name, under);
        go.SetActive(false);
        return go;
    }

    UILabel label(string name, GameObject under, string text = "")
    {
        UILabel label = add<UILabel>(name, under);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button: an object whose UIEventListener calls click, with a label when text is given.
    /// </summary>
    GameObject button(string name, GameObject under, System.Action click, string text = null)
    {
        // text null gives a bare object, while "" gives a label with empty text; shown treats the
        // two differently.
        GameObject go = text == null ? add(name, under) : label(name, under, text).gameObject;
        UIEventListener.Get(go).onClick = g => click();
        return go;
    }

    /// <summary>
    /// A hidden panel under the UI root with its close button, which calls closegrp on it.
    /// </summary>
    GameObject panel(string name, string close)
    {
        GameObject go = hidden(name, root);
        // The lambda captures go, so each close button closes its own panel.
        button(close, go, () => game.closegrp(go), "关闭");
        return go;
    }

    /// <summary>
    /// A list row prefab: child 0 the title label, 1 a label, 2 the button, 3 a label.
    /// </summary>
    GameObject row(string name, GameObject under)
    {
        GameObject go = add(name, under);
        label("title", go);
        label("msg", go);
        add("btn", go);
        label("cost", go);
        return go;
    }

    /// <summary>
    /// Calls main's Start, then runs the frames that follow.
    /// </summary>
    public void start()
    {
        // SendMessage finds Start by reflection, so a private Start is called too.
        game.SendMessage("Start");
        frames();
    }

    /// <summary>
    /// Runs frames (Update, then one step of the clock) until nothing waits on time any more. A
    /// key pressed for the start is down in the first frame only.
    /// </summary>
    public void frames()
    {
        do
        {
            game.SendMessage("Update");
            Input.pressed = null;
        }
        while (Clock.step());
    }

    /// <summary>
    /// go and everything under it, in tree order.
    /// </summary>
    public IEnumerable<GameObject> tree(GameObject go)
    {
        // Pre-order, depth first: an object comes before its children, and children come in
        // creation order.
        yield return go;
        // Taking a copy of the children keeps the walk valid when a click or a caller changes the
        // tree in the middle.
        foreach (var child in go.transform.children.ToList())
        {
            foreach (var item in tree(child.gameObject))
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// The buttons that can be pressed: active, with an enabled listener that does something.
    /// </summary>
    public List<GameObject> buttons()
    {
        // A listener counts only while its object and all its ancestors are active, it is enabled,
        // and onClick is set.
        return tree(root).Where(go => go.activeInHierarchy && go.GetComponent<UIEventListener>() is UIEventListener l && l.enabled && l.onClick != null).ToList();
    }

    /// <summary>
    /// The text that the screen shows for a button: its own label, else its parent's (a choice, a
    /// card), else its first child's (a soul power), else the title of its row.
    /// </summary>
    public string shown(GameObject go)
    {
        Transform parent = go.transform.parent;
        // For a row's btn there is no label on the object, none on the row object, and no
        // children, so the lookup takes parent.GetChild(0), the row's title label.
        UILabel label = go.GetComponent<UILabel>() ?? parent?.GetComponent<UILabel>() ?? (go.transform.childCount > 0 ? go.transform.GetChild(0) : parent?.GetChild(0))?.GetComponent<UILabel>();
        return label == null ? "" : plain(label.text);
    }

    static string plain(string text)
    {
        // Strips NGUI colour tags: "[ff0000]攻击[-]" becomes "攻击".
        return Regex.Replace(text, @"\[([0-9A-Fa-f]{6}|-)\]", "");
    }

    /// <summary>
    /// Clicks the first button named line or showing it, then runs the frames; false when none
    /// matches.
    /// </summary>
    public bool click(string line)
    {
        // When names or texts repeat, the earliest in tree order wins.
        GameObject go = buttons().FirstOrDefault(b => b.name == line || shown(b) == line);
        if (go == null)
        {
            return false;
        }
        // The object itself is passed, as a real click would pass it, because some handlers may
        // use it.
        go.GetComponent<UIEventListener>().onClick(go);
        frames();
        return true;
    }

    /// <summary>
    /// The text of every active label that is not a button, panel by panel, then the buttons. Tips
    /// are shown once and removed, as the tip prefab fades.
    /// </summary>
    public string screen()
    {
        StringBuilder text = new StringBuilder();
        List<GameObject> pressable = buttons();
        // Only the panel's own flag is checked, because root is always active.
        foreach (Transform panel in root.transform.children.Where(p => p.gameObject.activeSelf))
        {
            text.AppendLine("== " + panel.name + " ==");
            // Buttons are excluded here so that their text appears only once, on the button line.
            foreach (var go in tree(panel.gameObject).Where(g => g.activeInHierarchy && !pressable.Contains(g)))
            {
                string words = plain(go.GetComponent<UILabel>()?.text ?? "");
                if (words != "")
                {
                    text.AppendLine(words);
                }
            }
        }
        // Each entry reads name(text), for example startbtn(开始游戏); the name stands alone when the
        // text is empty or equal to it.
        text.AppendLine("按钮: " + string.Join(" ", pressable.Select(b => shown(b) == "" || shown(b) == b.name ? b.name : b.name + "(" + shown(b) + ")")));
        // Tips are cleared after being printed, so each one appears on exactly one screen.
        NGUITools.DestroyChildren(game.tiproot);
        return text.ToString();
    }
}
