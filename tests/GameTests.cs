using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    readonly PlayerController player = ExampleScene.Build();
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Spawner.spawnDelayMin = Spawner.spawnDelayMax = 1000;
        player.crit = 0;
    }

    NpcSpawnController Spawner { get { return player.GetComponent<NpcSpawnController>(); } }

    static PackMemberAI Member(int number)
    {
        return GameObject.Find("Member" + number).GetComponent<PackMemberAI>();
    }

    static TextMesh Popup()
    {
        return GameObject.Find("Popup(Clone)").GetComponent<TextMesh>();
    }

    NpcAI Npc(float z)
    {
        GameObject npc = GameObject.Instantiate(Spawner.npcs[0], player.transform.position + Vector3.forward * z, Quaternion.identity);
        GameLoop.Step();
        return npc.GetComponent<NpcAI>();
    }

    bool PackAtItsFollowPoints()
    {
        Vector3 ahead = player.transform.position + player.transform.forward * 2;
        return Vector3.Distance(Member(1).transform.position, ahead + player.transform.right * 3.5f) < 2.1f
            && Vector3.Distance(Member(2).transform.position, ahead + player.transform.right * -3.5f) < 2.1f;
    }

    static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 50 && !condition(); i++)
        {
            GameLoop.Step();
        }
        return condition();
    }

    [Fact]
    public void HitLowersHpAndShowsItCritMultipliesAndSpillsBloodAndTheDeadIgnoreHits()
    {
        GameLoop.Step();
        List<float> reported = new List<float>();
        player.OnHpChanged += reported.Add;
        player.AddDamage(10, null, false);
        Assert.Equal("-10", Popup().text);
        Assert.Equal(new Color(1, 0.6666667f, 0.6666667f), Popup().color);
        GameLoop.Run(2);
        player.AddDamage(10, null, true);
        Assert.Equal("Critical x4! -40", Popup().text);
        Assert.NotNull(player.transform.FindChild("Blood(Clone)"));
        player.AddDamage(1000, null, false);
        player.AddDamage(10, null, false);
        Assert.Equal(new float[] { 190, 150, -850, 0 }, reported);
        Assert.True(player.GetComponent<Animator>().GetBool(new HashIDs().deadBool));
    }

    [Fact]
    public void HitTargetDamagesOnlyTheTargetWithinAttackRange()
    {
        NpcAI npc = Npc(30);
        player.HitTarget();
        Assert.Equal(npc.HpMax, npc.HpCurrent);
        player.targetToAttack = npc.gameObject;
        player.HitTarget();
        Assert.InRange(npc.HpMax - npc.HpCurrent, 20, 30);
        Assert.Equal(new Color(0.6666667f, 0.6666667f, 1), Popup().color);
    }

    [Fact]
    public void OneTargetOfTheLevelsBandSpawnsAheadWithinBordersAndIsReplacedWhenLeftBehind()
    {
        Account.Level = 0;
        Spawner.spawnDelayMin = 1;
        Spawner.spawnDelayMax = 2;
        player.transform.position = new Vector3(125, 0, 220);
        int spawned = 0;
        Spawner.OnTargetSpawned += () => spawned++;
        GameLoop.Run(2.1f);
        GameObject first = Spawner.targetNpc;
        Assert.Equal(235, first.transform.position.z);
        Assert.Contains(first.name, new[] { "Npc0(Clone)", "Npc1(Clone)" });
        GameLoop.Run(4);
        Assert.Equal(1, spawned);
        Account.Level = 25;
        player.transform.position = new Vector3(125, 0, 100);
        GameLoop.Run(6.1f);
        Assert.True(first == null);
        Assert.Equal(2, spawned);
        Assert.Equal("Npc5(Clone)", Spawner.targetNpc.name);
        Assert.Equal(140, Spawner.targetNpc.transform.position.z);
    }

    [Fact]
    public void EyesSeeALivingPlayerUntilItLeaves()
    {
        NpcAI npc = Npc(10);
        Assert.True(npc.IsSeeEnemy);
        player.transform.position += Vector3.forward * -50;
        GameLoop.Step();
        Assert.False(npc.IsSeeEnemy);
        player.AddDamage(1000, null, false);
        player.transform.position += Vector3.forward * 50;
        GameLoop.Step();
        Assert.False(npc.IsSeeEnemy);
    }

    [Fact]
    public void EarsForgetAPlayerTwoSecondsAfterItSlowsOrLeaves()
    {
        player.speed = 0;
        player.currentSpeed = 1;
        NpcAI npc = Npc(16);
        GameLoop.Step();
        Assert.True(npc.IsHearEnemy);
        player.currentSpeed = 0.5f;
        GameLoop.Run(1);
        player.currentSpeed = 1;
        GameLoop.Run(3);
        Assert.True(npc.IsHearEnemy);
        player.currentSpeed = 0;
        GameLoop.Run(1.9f);
        Assert.True(npc.IsHearEnemy);
        GameLoop.Run(0.2f);
        Assert.False(npc.IsHearEnemy);
        player.currentSpeed = 1;
        GameLoop.Step();
        player.transform.position += Vector3.forward * -100;
        GameLoop.Run(2.1f);
        Assert.False(npc.IsHearEnemy);
    }

    [Fact]
    public void NpcWalksUpToThePlayerItSeesAndHitsItUntilItDies()
    {
        NpcAI npc = Npc(8);
        NpcAI unaware = Npc(-40);
        Vector3 unawarePosition = unaware.transform.position;
        GameLoop.Run(5);
        Assert.InRange(Vector3.Distance(npc.transform.position, player.transform.position), 0, 4);
        Assert.True(player.HpCurrent < player.HpMax);
        Assert.Equal(unawarePosition, unaware.transform.position);
        Assert.Null(unaware.targetToAttack);
        player.AddDamage(1000, null, false);
        GameLoop.Run(1);
        Assert.True(npc.targetToAttack == null);
    }

    [Fact]
    public void WalkingPlayerMovesForwardAndItsStepsAreHeard()
    {
        player.currentSpeed = 1;
        GameLoop.Run(1);
        Assert.Equal(35, player.transform.position.z, 1);
        Assert.Contains("sound step", output.ToString());
        player.currentSpeed = 0;
        output.GetStringBuilder().Clear();
        GameLoop.Run(1);
        Assert.DoesNotContain("sound step", output.ToString());
    }

    [Fact]
    public void PackFlanksAndStrikesTheTargetThePlayerAttacksUntilItDies()
    {
        NpcAI npc = Npc(14);
        Member(1).transform.position = Member(2).transform.position = npc.transform.position + Vector3.forward * 12;
        player.Attack(npc.gameObject);
        Assert.True(npc.HpCurrent <= npc.HpMax - 20);
        Assert.True(RunUntil(() => GameObject.Find("Slash(Clone)") != null, 3));
        Assert.True(Member(1).transform.position.x > npc.transform.position.x);
        Assert.True(Member(2).transform.position.x < npc.transform.position.x);
        Assert.True(RunUntil(() => !npc.IsAlive(), 10));
        Assert.Contains("sound hit", output.ToString());
        GameLoop.Run(4);
        Assert.True(PackAtItsFollowPoints());
    }

    [Fact]
    public void PackEatsWithThePlayerAndReturnsToIdle()
    {
        NpcAI npc = Npc(12);
        npc.AddDamage(1000, null, false);
        int eat = new HashIDs().eat;
        Func<bool> eating = () => Member(1).GetComponent<Animator>().GetBool(eat) && Member(2).GetComponent<Animator>().GetBool(eat);
        player.Eat(npc.gameObject);
        Assert.True(RunUntil(eating, 3));
        GameLoop.Run(1.1f);
        Assert.False(eating());
        GameLoop.Run(4);
        Assert.True(PackAtItsFollowPoints());
    }

    [Fact]
    public void IdlePackFollowsBesideTheWalkingPlayerAfterSetIdleState()
    {
        NpcAI npc = Npc(60);
        player.Attack(npc.gameObject);
        Member(1).transform.position += Vector3.up * 5;
        GameLoop.Run(1);
        Member(1).SetIdleState();
        Member(2).SetIdleState();
        player.currentSpeed = 1;
        GameLoop.Run(3);
        player.currentSpeed = 0;
        GameLoop.Run(1.5f);
        Assert.True(PackAtItsFollowPoints());
        Assert.InRange(Member(1).transform.position.y, 0, 0.1f);
    }
}
