/*
 * Drives the game through Game, pressing buttons by name and checking the screen text, label
 * texts, main's fields read by reflection, or values saved with ES3. Each test gets a fresh run in
 * its own temporary folder, so saves never carry over between tests. Set-up shortcuts use put,
 * change and call to write main's fields or invoke its methods directly, and the test then goes on
 * by pressing. restart builds a new scene in the same folder, so tests that restart check what the
 * saves in that folder bring back. Random is seeded to 1 when each Game is built, so the exact
 * figures asserted depend on that seed and on the calls made before them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test for each job of shared/JOBS.md, pressed as a person presses it.
/// </summary>
public class JobTests
{
    [Fact]
    public void title_offers_continue_only_with_a_save()
    {
        using Game g = new Game();
        Assert.True(g.can("startbtn"));
        Assert.False(g.can("continuebtn"));
        g.newgame();
        // restart keeps the folder, so the save that newgame wrote is found by the new scene.
        g.restart();
        Assert.True(g.can("continuebtn"));
    }

    [Fact]
    public void new_game_over_a_save_asks_first_and_then_wipes_it()
    {
        using Game g = new Game();
        g.newgame();
        g.press("showeventitem");
        g.restart();
        g.press("startbtn");
        // Starting over a save shows a confirm step instead of the title buttons: bukaiqi goes
        // back to the title, while stilnew wipes the save and starts the opening script.
        Assert.True(g.can("stilnew") && g.can("bukaiqi") && !g.can("startbtn"));
        g.press("bukaiqi");
        Assert.True(g.can("startbtn") && g.can("continuebtn"));
        g.press("startbtn", "stilnew");
        Assert.Contains("小山村里住着一个叫张三的穷小子", g.screen());
        // After a fresh start, the walk button is the only active button among main's main
        // buttons.
        Assert.Equal(new[] { "showeventitem" }, g.m.mainbtn.Where(b => b.activeSelf).Select(b => b.name));
        g.restart();
        g.press("continuebtn");
        // The distance is 36m rather than the 35m left by the earlier walk, so the wipe also reset
        // the saved distance.
        Assert.Equal("距离:36m", g.text("目的地"));
        g.unlock();
        g.press("openskill", "重拳lv0", "skillclose");
        g.put("chapter", 1);
        g.put("mudidi", 2);
        g.put("tujianlist", new List<int> { 34 });
        g.change(p => { p.life = 2; p.food = 0; return p; });
        // With life 2 and no food, sleeping ends the run, as in the day test below; 返回 leads back
        // to the title, and the second wipe must undo every field set just above.
        g.press("sleep", "返回", "startbtn", "stilnew");
        Assert.Contains("小山村里住着一个叫张三的穷小子", g.screen());
        Assert.Equal(new[] { "showeventitem" }, g.m.mainbtn.Where(b => b.activeSelf).Select(b => b.name));
        Assert.Empty((List<JsonData>)g.state("skilllist"));
        // Reads ES3's auto slot directly: script id 1, destination 1, chapter 0 and a list of ten
        // main-button flags.
        Assert.Equal(new object[] { 1, 1, 0, 10 }, new object[] { ES3.Load<int>("jubenid", "auto"), ES3.Load<int>("mudidi", "auto"), ES3.Load<int>("chapter", "auto"), ES3.Load<List<bool>>("mainbtn", "auto").Count });
        // The bestiary list holding 34 is cleared in the back slot too, not only in the auto slot.
        Assert.Empty(ES3.Load<List<int>>("tujianlist", "back"));
    }

    [Fact]
    public void continue_brings_back_a_game_that_has_only_walked()
    {
        using Game g = new Game();
        g.newgame();
        g.press("showeventitem");
        // Meeting enemy 1 adds it to the bestiary list, which the end of the test expects back
        // after the reload.
        g.call("initenemy", 1);
        // Item and food lists are captured as JSON text so that the reloaded lists can be compared
        // value by value.
        string items = string.Join(",", ((List<JsonData>)g.state("itemlist")).Select(i => i.ToJson()));
        string foods = string.Join(",", ((List<JsonData>)g.state("foodlist")).Select(i => i.ToJson()));
        g.unlock();
        // Learning 重拳 leaves pro.skill at 90; that value and the level are checked again after the
        // reload.
        g.press("openskill", "重拳lv0");
        g.restart();
        g.press("continuebtn");
        Assert.True(g.can("showeventitem"));
        g.unlock();
        g.press("openskill");
        Assert.Contains("重拳lv1", g.screen());
        Assert.Equal(90, g.pro.skill);
        g.press("skillclose");
        // One walk took 36m to 35m and act from 30 to 25, and both come back through the save.
        Assert.Equal("距离:35m", g.text("目的地"));
        Assert.Equal("行动力:25/30", g.text("行动力"));
        Assert.Equal(items, string.Join(",", ((List<JsonData>)g.state("itemlist")).Select(i => i.ToJson())));
        Assert.Equal(foods, string.Join(",", ((List<JsonData>)g.state("foodlist")).Select(i => i.ToJson())));
        Assert.Equal(new[] { 1 }, (List<int>)g.state("tujianlist"));
    }

    [Fact]
    public void a_script_plays_nine_lines_a_page_and_its_close_moves_the_story()
    {
        using Game g = new Game();
        g.press("startbtn");
        // Without jubennextpage, the first page holds only the opening lines; the line checked as
        // absent belongs to the second page.
        string page = g.screen();
        Assert.Contains("可仔细听又什么都没有", page);
        Assert.DoesNotContain("张三决定明天往村外走走看", page);
        g.press("jubennextpage");
        Assert.Contains("张三决定明天往村外走走看", g.screen());
        g.press("jubenclose");
        // Script id 4 with one step left makes the next walk reach that leg's story point, so its
        // script opens instead of an exploration.
        g.put("jubenid", 4);
        g.change(p => { p.distance = 1; return p; });
        g.press("showeventitem");
        Assert.Contains("张三走到了村口", g.screen());
        // Closing this script starts the fight, as the enemy nickname label shows.
        g.press("jubenclose");
        Assert.Equal("村口恶霸", g.text("enemymsgnick"));
    }

    [Fact]
    public void a_walk_costs_act_and_a_step_and_explores_or_meets_the_story()
    {
        using Game g = new Game();
        g.newgame();
        g.press("showeventitem");
        Assert.Equal("行动力:25/30", g.text("行动力"));
        Assert.Equal("距离:35m", g.text("目的地"));
        // A plain walk explores and reports what it found in eventshow.
        Assert.StartsWith("获得【", g.text("eventshow"));
        g.put("chapter", 1);
        g.put("mudidi", 2);
        // With chapter 1, destination 2 and distance 36, the walk opens that leg's script rather
        // than exploring.
        g.change(p => { p.distance = 36; return p; });
        g.press("showeventitem");
        Assert.Contains("山道上风很大", g.screen());
    }

    [Fact]
    public void exploring_in_place_costs_act_but_no_step_until_nothing_is_left()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        // Exploring in place costs the same 5 act as a walk, but it leaves the distance at 36 and
        // drops tansuonum from 10 to 9.
        g.press("tansuoqianjin");
        Assert.Equal("行动力:25/30", g.text("行动力"));
        Assert.Equal("距离:36m", g.text("目的地"));
        Assert.Equal(9, g.state("tansuonum"));
        // With tansuonum at 0, the press only reports that nothing is left, and act stays at 25.
        g.put("tansuonum", 0);
        g.press("tansuoqianjin");
        Assert.Contains("已经没东西了", g.screen());
        Assert.Equal("行动力:25/30", g.text("行动力"));
    }

    [Fact]
    public void meditation_gives_the_soul_that_its_message_names()
    {
        using Game g = new Game();
        g.newgame();
        for (int i = 0; i < 30; i++)
        {
            // Act is refilled every round so that thirty presses never run short.
            g.change(p => { p.act = 30; return p; });
            int soul = g.pro.soul;
            g.press("xiulian");
            // Some meditations open an event, id 1 or 9, instead of a message; the window is
            // hidden so the next press is not blocked, and those rounds skip the soul check.
            if (g.m.eventgrp.activeSelf)
            {
                Assert.Contains((int)g.state("eventid"), new[] { 1, 9 });
                g.m.eventgrp.SetActive(false);
                continue;
            }
            string said = g.text("eventshow");
            // The gain is read from the message's last character, so it must be a single digit,
            // and the nothing-gained message counts as 0; a message ending in 3 with soul 5
            // expects soul 8.
            int gain = said == "什么都没得到" ? 0 : int.Parse(said.Substring(said.Length - 1));
            Assert.Equal(soul + gain, g.pro.soul);
        }
        Assert.Equal(20, g.state("xiuliannum"));
    }

    [Fact]
    public void a_picked_soul_power_is_the_one_that_soul_raises()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.change(p => { p.soul = 10; return p; });
        // 安眠 is only shown here; souladd raises whichever power was picked last.
        g.press("opensoul", "安眠");
        Assert.Equal("安眠lv0/5", g.text("soulnick"));
        Assert.Equal("睡觉额外恢复5点血量", g.text("souldes"));
        // Three presses on 灵根 reach level 1 of 3, and each press takes one soul: 10 − 3 = 7.
        g.press("灵根", "souladd", "souladd", "souladd");
        Assert.Equal("灵根lv1/3", g.text("soulnick"));
        Assert.Equal(7, g.pro.soul);
    }

    [Fact]
    public void skill_points_train_a_skill_page_by_page()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.press("openskill", "重拳lv0");
        string page = g.screen();
        Assert.Contains("重拳lv1", page);
        Assert.Contains("技能点:20", page);
        Assert.Contains("造成20点伤害,消耗5点气力", page);
        Assert.Equal(90, g.pro.skill);
        // One next shows 旋风腿, and two more reach the last-page notice; two previous presses get
        // back to 重拳, so the skills span three pages.
        g.press("skillnext");
        Assert.Contains("旋风腿lv0", g.screen());
        g.press("skillnext", "skillnext");
        Assert.Contains("最后一页", g.screen());
        g.press("skilllast", "skilllast");
        Assert.Contains("重拳lv1", g.screen());
    }

    [Fact]
    public void equipment_is_bought_with_materials_level_by_level()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        // Four of item 1 pay for the first level of 布衣, and what remains is not enough for the
        // second.
        g.call("additem", 1, 4);
        g.press("openequip", "布衣lv0");
        string page = g.screen();
        Assert.Contains("布衣lv1", page);
        Assert.Contains("粗布:1", page);
        Assert.Equal("防御:7", g.text("防御"));
        g.press("布衣lv1");
        Assert.Contains("材料不足", g.screen());
        // Two of item 15 pay for 地狱通行证 on the fourth page; after one level it shows lvmax, and a
        // further press reports the top level.
        g.call("additem", 15, 2);
        g.press("equipnext", "equipnext", "equipnext", "地狱通行证lv0");
        Assert.Contains("地狱通行证lvmax", g.screen());
        g.press("地狱通行证lvmax");
        Assert.Contains("已到达顶级", g.screen());
        // equipnext on the fourth page reports the last page, and equiplast from there shows 狐皮披风
        // on the third page.
        g.press("equipnext");
        Assert.Contains("最后一页", g.screen());
        g.press("equiplast");
        Assert.Contains("狐皮披风lv0", g.screen());
    }

    [Fact]
    public void eating_applies_the_food_until_none_is_left()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        // One 树果 with food at 20 gives 23, so a fruit is worth 3 food; the count then reads 0, and
        // a second press is refused without changing food.
        g.call("addfood", 1, 1);
        g.change(p => { p.food = 20; return p; });
        g.press("openfood", "树果");
        Assert.Equal("食物:23/30", g.text("食物"));
        Assert.Contains("数量:0", g.screen());
        g.press("树果");
        Assert.Contains("食物不足", g.screen());
        Assert.Equal("食物:23/30", g.text("食物"));
        g.press("foodnext");
        Assert.Contains("大补药", g.screen());
    }

    [Fact]
    public void the_shop_sells_for_money_and_the_ad_halves_its_prices()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.press("openshop");
        Assert.Equal(5, g.m.shoproot.transform.childCount);
        g.press("树果");
        Assert.Contains("金钱不足", g.screen());
        // Money is held in fen: from 100, a fruit costing 30 leaves 70, shown as 7毛0分.
        g.change(p => { p.money = 100; return p; });
        g.press("树果");
        Assert.Contains("已有:1", g.screen());
        Assert.Equal("金钱:7毛0分", g.text("钱"));
        // The ad halves the price from 30 to 15, so the next fruit takes the money from 70 to 55.
        g.press("shopdazhe");
        Assert.Contains("售价:金钱:1毛5分", g.screen());
        g.press("树果");
        Assert.Equal("金钱:5毛5分", g.text("钱"));
    }

    [Fact]
    public void chatting_costs_act_raises_friendship_and_stops_at_five_a_day()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.press("openfriend");
        Assert.Contains("好感度20:伤害提高10%", g.screen());
        // One chat costs 3 act, taking it from 30 to 27, and adds 1 friendship; of the five
        // further presses four are accepted, so the last one shows the daily limit and friend
        // stops at 5.
        g.press("friendbtn");
        Assert.Equal("行动力:27/30", g.text("行动力"));
        Assert.Equal("聊天 好感度1", g.text("friendbtn"));
        Assert.Contains("张三:你是谁?", g.screen());
        g.press("friendbtn", "friendbtn", "friendbtn", "friendbtn", "friendbtn");
        Assert.Contains("一天最多聊天5次", g.screen());
        Assert.Equal(5, g.pro.friend);
    }

    [Fact]
    public void a_fight_trades_blows_until_the_win_and_its_close_moves_the_story()
    {
        using Game g = new Game();
        g.newgame();
        g.change(p => { p.friend = 300; return p; });
        g.call("initenemy", 34);
        Assert.Contains("恶霸:小子,站住!", g.screen());
        g.press("attackbtn");
        string turn = g.screen();
        Assert.Contains("村口恶霸受到8点伤害", turn);
        Assert.Contains("灵魂攻击:村口恶霸受到", turn);
        // Enemy 34's punch deals 7, taking hp from 100 to 93.
        Assert.Contains("村口恶霸使用拳打,造成7点伤害", turn);
        Assert.Equal("血量:93/100", g.text("血量"));
        // Attacks repeat until the attack button is gone, which happens once the fight ends.
        while (g.can("attackbtn"))
        {
            g.press("attackbtn");
        }
        Assert.Contains("战斗胜利", g.screen());
        Assert.InRange(g.pro.money, 100, 199);
        g.press("battleclose");
        Assert.Contains("恶霸被打跑了", g.screen());
    }

    [Fact]
    public void a_learned_skill_hits_for_its_shown_figure()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.press("openskill", "重拳lv0", "skillclose");
        g.call("initenemy", 13);
        // 灰狼, enemy 13, has 50 hp and keeps 34 after the skill's 16 damage; the fight goes on, so
        // the attack button remains.
        g.press("skillbtn", "重拳lv1");
        Assert.Contains("重拳:灰狼受到16点伤害", g.screen());
        Assert.Equal("血量:34/50", g.text("enemymsghp"));
        Assert.True(g.can("attackbtn"));
    }

    [Fact]
    public void devouring_ends_the_fight_with_its_rewards()
    {
        using Game g = new Game();
        g.newgame();
        g.call("initenemy", 1);
        // buhuo ends the fight against enemy 1 at once as a win and pays its money reward.
        g.press("buhuo");
        Assert.Contains("战斗胜利", g.screen());
        Assert.True(g.can("battleclose"));
        Assert.InRange(g.pro.money, 5, 19);
    }

    [Fact]
    public void enemies_act_by_their_own_skills()
    {
        using Game g = new Game();
        g.newgame();
        g.call("initenemy", 31);
        // Enemy 31 poisons on its first turn, and the poison deals 10 on the next.
        g.press("attackbtn");
        Assert.Contains("你中毒了", g.screen());
        g.press("attackbtn");
        Assert.Contains("受到中毒伤害10", g.screen());
        // With 5000 fen, enemy 8's push steals between 10 and 19 and leaves hp unchanged that
        // turn.
        g.change(p => { p.money = 5000; return p; });
        g.call("initenemy", 8);
        int hp = g.pro.hp;
        g.press("attackbtn");
        Assert.Contains("小偷使用推开,偷走了", g.screen());
        Assert.InRange(g.pro.money, 5000 - 19, 5000 - 10);
        Assert.Equal(hp, g.pro.hp);
        // A soul power with id 10 at level 20 makes 灰狼 lose its first turn; it acts again on the
        // second.
        g.put("soullist", new List<JsonData> { JsonMapper.ToObject("{\"id\":10,\"lv\":20}") });
        g.call("initenemy", 13);
        g.press("attackbtn");
        Assert.Contains("触发威慑,敌人行动不能", g.screen());
        g.press("attackbtn");
        Assert.Contains("灰狼使用", g.screen());
    }

    [Fact]
    public void a_lost_fight_costs_life_and_a_lost_story_fight_asks_for_death_or_revival()
    {
        using Game g = new Game();
        g.newgame();
        g.change(p => { p.hp = 1; return p; });
        g.call("initenemy", 1);
        // At hp 1, a loss to enemy 1 takes life from 20 to 18 and leaves hp at 1.
        g.press("attackbtn");
        Assert.Contains("战斗失败", g.screen());
        Assert.Equal(18, g.pro.life);
        Assert.Equal(1, g.pro.hp);
        g.change(p => { p.hp = 1; return p; });
        // Enemy 34 is a story fight: losing it asks whether to die or revive, and choosing death
        // leaves the main view shown.
        g.call("initenemy", 34);
        g.press("attackbtn");
        Assert.Contains("要就这样死去吗?", g.screen());
        g.press("死亡");
        Assert.True(g.m.maingrp.activeSelf);
    }

    [Fact]
    public void events_lead_on_by_their_choices()
    {
        using Game g = new Game();
        g.newgame();
        // Each event starts by writing eventid and then calling initevent; its choices are buttons
        // named by their captions.
        g.put("eventid", 1);
        g.call("initevent");
        Assert.Contains("前面有一条岔路", g.screen());
        g.press("向左走");
        Assert.Contains("又是一条岔路", g.screen());
        g.press("向右走");
        Assert.False(g.m.eventgrp.activeSelf);
        for (int i = 0; i < 2; i++)
        {
            // Event 6 runs twice; each time the shown sum must equal dianluomoney formatted by
            // moneychange, read after the event has begun.
            g.put("eventid", 6);
            g.call("initevent");
            Assert.Contains("里面有" + g.call("moneychange", g.state("dianluomoney")), g.screen());
            g.press("离开");
        }
        g.put("eventid", 11);
        g.call("initevent");
        // Event 11 has a second page: its enter choice appears only after eventnextpage, which
        // then disappears.
        Assert.True(g.can("eventnextpage") && !g.can("进洞"));
        g.press("eventnextpage");
        Assert.Contains("洞口写着:地狱", g.screen());
        Assert.True(g.can("进洞") && !g.can("eventnextpage"));
        g.press("离开");
        g.put("eventid", 5);
        g.call("initevent");
        // Event 5 trades five of item 14: it is refused with none held, then granted after additem
        // 14, 5.
        g.press("家族之证*5");
        Assert.Contains("家族之证不足,拥有*0", g.screen());
        g.call("additem", 14, 5);
        g.press("家族之证*5");
        Assert.Contains("获得朱红果*1,剩余家族之证*0", g.screen());
        g.press("离开");
        Assert.False(g.m.eventgrp.activeSelf);
        // Event 8's choice takes all 20 fen here.
        g.change(p => { p.money = 20; return p; });
        g.put("eventid", 8);
        g.call("initevent");
        g.press("吃一个");
        Assert.Equal(0, g.pro.money);
    }

    [Fact]
    public void an_event_choice_that_tips_iron_adds_iron()
    {
        using Game g = new Game();
        g.newgame();
        bool seen = false;
        // Seeds are tried from 0 until the left branch of event 3 reports 铁片+2; only then is the
        // count of item 2 taken before the event required to rise by exactly 2.
        for (int seed = 0; !seen; seed++)
        {
            UnityEngine.Random.InitState(seed);
            int iron = count(g, 2);
            g.put("eventid", 3);
            g.call("initevent");
            g.press("向左走");
            if (g.screen().Contains("铁片+2"))
            {
                Assert.Equal(iron + 2, count(g, 2));
                seen = true;
            }
        }
    }

    static int count(Game g, int id)
    {
        // Sums num over every itemlist entry whose id matches, comparing ids as text; the result
        // is 0 when none match.
        return ((List<JsonData>)g.state("itemlist")).Where(i => i["id"].ToString() == id.ToString()).Sum(i => int.Parse(i["num"].ToString()));
    }

    [Fact]
    public void a_day_ends_by_walking_out_the_act_and_sleep_unlocks_and_plays_the_story()
    {
        using Game g = new Game();
        g.newgame();
        g.change(p => { p.hp = 50; return p; });
        // Six walks at 5 act each spend all 30 act, so the day ends: hp goes from 50 to 80, food
        // from 30 to 27, and act is restored.
        g.press("showeventitem", "showeventitem", "showeventitem", "showeventitem", "showeventitem", "showeventitem");
        Assert.Contains("天数+1,食物-3,血量+30,行动力恢复", g.screen());
        Assert.Equal("天数:1", g.text("天数"));
        Assert.Equal("血量:80/100", g.text("血量"));
        Assert.Equal("行动力:30/30", g.text("行动力"));
        Assert.Equal("食物:27/30", g.text("食物"));
        g.press("eventclose");
        // Closing the day window plays the first-day script and unlocks exploring and food.
        Assert.Contains("第一天过去了", g.screen());
        Assert.True(g.can("tansuoqianjin") && g.can("openfood"));
        g.press("jubenclose");
        g.unlock();
        // With food at 0, sleep starts a day of hunger whose life cost uses up the last 2 life.
        g.change(p => { p.life = 2; p.food = 0; return p; });
        g.press("sleep");
        Assert.Contains("张三的生命耗尽了", g.screen());
    }

    [Fact]
    public void the_casino_deals_changes_and_opens_the_cards()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.change(p => { p.money = 100; return p; });
        g.press("openduchang");
        // Entering the casino costs 5 act.
        Assert.Equal("行动力:25/30", g.text("行动力"));
        Assert.Equal("奖池:0/10000", g.text("jiangchi"));
        // The 1元 stake takes all 100 fen and deals five cards to each side.
        g.press("yiyuan");
        Assert.Equal(0, g.pro.money);
        Assert.Equal(5, g.m.duchangmyroot.transform.childCount);
        GameObject first = g.m.duchangmyroot.transform.GetChild(0).gameObject;
        // Clicking a card marks it for a change; huanpai detaches the marked card and deals a
        // replacement, so each side keeps five.
        g.press("click");
        Assert.True(first.GetComponent<pai>().change);
        g.press("huanpai");
        Assert.Null(first.transform.parent);
        Assert.Equal(5, g.m.duchangmyroot.transform.childCount);
        Assert.Equal(5, g.m.duchangenemyroot.transform.childCount);
        g.press("opencardbtn");
        Assert.Matches("^我方：.+\n庄家：.+$", g.text("duchangresult"));
        Assert.NotEqual("", g.m.duchangenemyroot.transform.GetChild(0).GetComponent<UILabel>().text);
        // Ties offer a redeal through fapaibtn; rounds replay until no redeal is offered, and then
        // the casino can be closed.
        while (g.can("fapaibtn"))
        {
            g.press("fapaibtn", "huanpai", "opencardbtn");
        }
        g.press("duchangclose");
        Assert.False(g.m.duchanggrp.activeSelf);
    }

    [Fact]
    public void the_bestiary_opens_after_its_ad_and_lists_every_enemy_met()
    {
        using Game g = new Game();
        g.newgame();
        g.call("initenemy", 1);
        g.call("initenemy", 34);
        g.m.battlegrp.SetActive(false);
        // The first open shows the ad prompt; after tujiansure the list shows both enemies met,
        // and later opens go straight to the list.
        g.press("opentujian");
        Assert.True(g.m.tujiantip.activeSelf);
        g.press("tujiansure");
        string page = g.screen();
        Assert.Contains("野狗", page);
        Assert.Contains("力量:12", page);
        Assert.Equal(2, g.m.tujianroot.transform.childCount);
        g.press("closetujian", "opentujian");
        Assert.True(g.m.tujiangrp.activeSelf);
    }

    [Fact]
    public void the_item_ad_gives_an_item_and_revival_goes_back_to_the_checkpoint()
    {
        using Game g = new Game();
        g.newgame();
        g.put("eventid", 9);
        g.call("initevent");
        // Event 9's choice gives an item and closes the event.
        g.press("看看");
        Assert.Contains("获得【", g.screen());
        Assert.False(g.m.eventgrp.activeSelf);
        g.unlock();
        g.change(p => { p.hp = 1; return p; });
        g.call("initenemy", 34);
        // Reviving after losing story fight 34 restarts from the opening script with full life,
        // 20/20.
        g.press("attackbtn", "复活");
        Assert.Contains("小山村里住着一个叫张三的穷小子", g.screen());
        Assert.Equal(new[] { "showeventitem" }, g.m.mainbtn.Where(b => b.activeSelf).Select(b => b.name));
        Assert.Equal("生命力:20/20", g.text("生命力"));
        g.press("jubennextpage", "jubenclose");
        g.put("jubenid", 6);
        // Closing script 6 sets the location to 山道; a revival after a walk there returns the
        // distance to 40, not the 39 reached, so revival goes back to the start of that leg.
        g.call("closejuben");
        Assert.Equal("目的地:山道", g.text("所在地"));
        g.press("showeventitem");
        Assert.Equal("距离:39m", g.text("目的地"));
        g.change(p => { p.hp = 1; return p; });
        g.call("initenemy", 48);
        g.press("attackbtn", "复活");
        Assert.Equal("距离:40m", g.text("目的地"));
        Assert.Equal("目的地:山道", g.text("所在地"));
    }

    [Fact]
    public void key_a_writes_the_next_numbered_screenshot()
    {
        using Game g = new Game();
        // Input.pressed is read once per frames call; the two presses write 截图0 and 截图1 into the
        // game folder, not into the saves directory that is current.
        Input.pressed = KeyCode.A;
        g.scene.frames();
        Input.pressed = KeyCode.A;
        g.scene.frames();
        Assert.True(File.Exists(Path.Combine(g.folder, "截图0.png")));
        Assert.True(File.Exists(Path.Combine(g.folder, "截图1.png")));
    }
}
