/*
 * Checks the figures behind the buttons: casino hand names, payouts and pool, money formatting,
 * equipment costs and bonuses, soul-power prerequisites, hunger, escape and act costs. round plays
 * a casino hand with both sides' cards forced, by writing each pai's Type and Num after the deal,
 * so the result rests only on the given cards. Each test builds its own Game, and most begin with
 * newgame and unlock so that every main button can be pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, each group through the buttons that use it.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Deals a 1元 round, sets both hands' cards (suit, rank) and opens them.
    /// </summary>
    static void round(Game g, int[,] mine, int[,] dealer)
    {
        // Act and money are reset before each round so that repeated rounds in one test never run
        // short, and every round stakes the full 100 fen.
        g.change(p => { p.act = 30; p.money = 100; return p; });
        g.press("openduchang", "yiyuan", "huanpai");
        foreach (var (cards, hand) in new[] { ("mycardlist", mine), ("enemycardlist", dealer) })
        {
            // The cards are overwritten after huanpai, so the change step cannot replace them; row
            // i of each array gives the suit and then the rank of card i.
            List<GameObject> list = (List<GameObject>)g.state(cards);
            for (int i = 0; i < 5; i++)
            {
                list[i].GetComponent<pai>().Type = hand[i, 0];
                list[i].GetComponent<pai>().Num = hand[i, 1];
            }
        }
        g.press("opencardbtn");
    }

    /// <summary>
    /// Mixed suits, no pair and no run, which opencard names Zilch; it serves as the losing dealer
    /// hand and as both hands of a tie.
    /// </summary>
    static readonly int[,] zilch = { { 0, 1 }, { 1, 3 }, { 2, 5 }, { 3, 7 }, { 0, 11 } };

    [Fact]
    public void opencard_names_every_hand()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        // Several hands list their cards out of order, such as the straight flush 6, 2, 4, 3, 5,
        // so each name must come out the same whatever the card order; ranks 0, 9, 10, 11 and 12
        // of one suit are named Royal Flush.
        var hands = new Dictionary<string, int[,]>
        {
            ["Royal Flush"] = new[,] { { 0, 0 }, { 0, 9 }, { 0, 10 }, { 0, 11 }, { 0, 12 } },
            ["Straight Flush"] = new[,] { { 2, 6 }, { 2, 2 }, { 2, 4 }, { 2, 3 }, { 2, 5 } },
            ["Four of a Kind"] = new[,] { { 0, 3 }, { 1, 3 }, { 2, 7 }, { 3, 3 }, { 0, 3 } },
            ["Fullhouse"] = new[,] { { 0, 7 }, { 1, 3 }, { 2, 7 }, { 3, 3 }, { 0, 3 } },
            ["Flush"] = new[,] { { 1, 1 }, { 1, 3 }, { 1, 5 }, { 1, 7 }, { 1, 11 } },
            ["Straight"] = new[,] { { 0, 4 }, { 1, 5 }, { 2, 6 }, { 3, 7 }, { 0, 8 } },
            ["Three of a kind"] = new[,] { { 0, 3 }, { 1, 3 }, { 2, 3 }, { 3, 6 }, { 0, 8 } },
            ["Two Pairs"] = new[,] { { 0, 3 }, { 1, 6 }, { 2, 3 }, { 3, 6 }, { 0, 8 } },
            ["One Pair"] = new[,] { { 0, 3 }, { 1, 3 }, { 2, 6 }, { 3, 8 }, { 0, 10 } },
        };
        foreach (var hand in hands)
        {
            round(g, hand.Value, zilch);
            Assert.Equal("我方：" + hand.Key + "\n庄家：Zilch", g.text("duchangresult"));
            // duchangclose is pressed between rounds so that the next round opens the casino anew.
            g.press("duchangclose");
        }
    }

    [Fact]
    public void a_casino_win_pays_double_into_the_pool_a_tie_redeals_and_a_full_pool_refuses()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        // One pair beats Zilch: the 100 fen stake comes back doubled, so money reads 200.
        round(g, new[,] { { 0, 3 }, { 1, 3 }, { 2, 6 }, { 3, 8 }, { 0, 10 } }, zilch);
        Assert.Contains("我方赢,获得金钱:2元0毛0分", g.screen());
        Assert.Equal(200, g.pro.money);
        g.press("duchangclose");
        round(g, zilch, zilch);
        // Zilch against Zilch is a tie; the pool already shows the earlier win's 200, and only a
        // redeal is offered.
        Assert.Equal("奖池:200/10000", g.text("jiangchi"));
        Assert.Equal("平局,重新发牌", g.text("duchangmsg"));
        Assert.True(g.can("fapaibtn") && !g.can("duchangclose"));
        g.press("fapaibtn");
        Assert.Equal(5, g.m.duchangmyroot.transform.childCount);
        g.m.duchanggrp.SetActive(false);
        // A pool at its 10000 cap refuses entry and charges no act, so act stays at 30.
        g.put("nowjiangchi", 10000);
        g.change(p => { p.act = 30; return p; });
        g.press("openduchang");
        Assert.Contains("赌场都被你赢光了", g.screen());
        Assert.False(g.m.duchanggrp.activeSelf);
        Assert.Equal(30, g.pro.act);
    }

    [Fact]
    public void money_shows_in_yuan_mao_and_fen()
    {
        using Game g = new Game();
        // Money is an int of fen: 1234 gives 12元3毛4分; yuan show only from 100 up and mao only from
        // 10 up, so 7 gives 7分 and 0 gives 0分.
        Assert.Equal("金钱:12元3毛4分", g.call("moneychange", 1234));
        Assert.Equal("金钱:1元0毛0分", g.call("moneychange", 100));
        Assert.Equal("金钱:5毛0分", g.call("moneychange", 50));
        Assert.Equal("金钱:7分", g.call("moneychange", 7));
        Assert.Equal("金钱:0分", g.call("moneychange", 0));
    }

    [Fact]
    public void equipment_adds_level_times_its_bonus_and_costs_more_each_level()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        // Ten of item 2 and five of item 1 buy two levels of 铁盾, after which the page shows both
        // materials at 0.
        g.call("additem", 2, 10);
        g.call("additem", 1, 5);
        g.press("openequip", "铁盾lv0", "铁盾lv1");
        Assert.Equal("防御:9", g.text("防御"));
        Assert.Equal("血量:100/120", g.text("血量"));
        string page = g.screen();
        Assert.Contains("防御+4  血量+20", page);
        Assert.Contains("铁片:8   粗布:4", page);
        Assert.Contains("铁片:0", page);
        Assert.Contains("粗布:0", page);
    }

    [Fact]
    public void a_soul_power_needs_its_parents_at_their_top_level()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.change(p => { p.soul = 30; return p; });
        // 安眠 needs 灵根 at its top level: it is refused with 灵根 at lv0 and again at lv1.
        g.press("opensoul", "安眠", "souladd");
        Assert.Contains("前置灵能不足", g.screen());
        g.press("灵根", "souladd", "souladd", "souladd", "安眠", "souladd");
        Assert.Contains("前置灵能不足", g.screen());
        g.press("灵根");
        // Twelve more presses take 灵根 from lv1 to lv3 of 3, and a further press is refused; at one
        // soul per accepted press, 30 − 3 − 12 − 1 for 安眠 leaves 14.
        for (int i = 0; i < 12; i++)
        {
            g.press("souladd");
        }
        Assert.Equal("灵根lv3/3", g.text("soulnick"));
        g.press("souladd");
        Assert.Contains("已达到最高", g.screen());
        g.press("安眠", "souladd");
        Assert.Contains("奇怪的感觉提升了", g.screen());
        Assert.Equal(14, g.pro.soul);
    }

    [Fact]
    public void hunger_costs_life_only_when_the_day_starts_with_two_food_or_less()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        // Each sleep empties food; the life lost is 0 from 3 food, 1 from 2, 2 from 1 and 3 from
        // 0, so life runs 20, 19, 17, 14.
        foreach (var (food, life) in new[] { (3, 20), (2, 19), (1, 17), (0, 14) })
        {
            g.change(p => { p.food = food; return p; });
            g.press("sleep");
            Assert.Equal("食物:0/30", g.text("食物"));
            Assert.Equal(life, g.pro.life);
        }
        Assert.Contains("因为饥饿导致生命-3,生命为0时,游戏失败", g.screen());
    }

    [Fact]
    public void escape_succeeds_by_its_chance_grows_on_failure_and_is_refused_at_minus_one()
    {
        using Game g = new Game();
        g.newgame();
        g.call("initenemy", 34);
        // Enemy 34's escape value of −1 refuses escape; set to 0, an attempt fails, the shown
        // chance grows to 10%, and the enemy's 7 damage lands.
        g.press("escape");
        Assert.Contains("不能逃跑", g.screen());
        main.Enemypro enemy = (main.Enemypro)g.state("enemypro");
        enemy.escape = 0;
        g.put("enemypro", enemy);
        g.press("escape");
        Assert.Contains("逃跑失败", g.screen());
        Assert.Equal("逃跑10%", g.text("escape"));
        Assert.Equal("血量:93/100", g.text("血量"));
        g.call("initenemy", 35);
        // Against enemy 35 the first attempt succeeds here and closes the fight.
        g.press("escape");
        Assert.False(g.m.battlegrp.activeSelf);
    }

    [Fact]
    public void acts_without_the_act_they_cost_change_nothing()
    {
        using Game g = new Game();
        g.newgame();
        g.unlock();
        g.change(p => { p.act = 4; p.day = 6; return p; });
        // With 4 act, each of the four presses is refused, so splitting the screen on the refusal
        // message gives five pieces; distance, act and tansuonum stay at 36, 4 and 10.
        g.press("showeventitem", "tansuoqianjin", "xiulian", "openduchang");
        Assert.Equal(5, g.screen().Split("行动力不足").Length);
        Assert.Equal(36, g.pro.distance);
        Assert.Equal(4, g.pro.act);
        Assert.Equal(10, g.state("tansuonum"));
    }
}
