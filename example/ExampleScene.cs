using UnityEngine;

// The scene that the Unity editor would hold, built in code; art and sound are blank placeholders.
public static class ExampleScene
{
    public static PlayerController Build()
    {
        GameLoop.NewScene();
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        SoundController sounds = new GameObject("Sounds").AddComponent<SoundController>();
        sounds.stepSounds = new[] { Clip("step1"), Clip("step2"), Clip("step3") };
        sounds.hitSounds = new[] { Clip("hit1"), Clip("hit2") };
        EffectsManager effects = new GameObject("Effects").AddComponent<EffectsManager>();
        effects.blood = new GameObject("Blood");
        effects.slash = new GameObject("Slash");
        effects.blood.SetActive(false);
        effects.slash.SetActive(false);

        PlayerController player = Character<PlayerController>("Player", new Vector3(125, 0, 30), 200, 20, 30);
        player.gameObject.tag = "Player";
        player.isPlayer = true;
        player.crit = 20;
        NpcSpawnController spawner = player.gameObject.AddComponent<NpcSpawnController>();
        spawner.spawnDelayMin = 1;
        spawner.spawnDelayMax = 2;
        spawner.npcs = new GameObject[7];

        for (int i = 0; i < spawner.npcs.Length; i++)
        {
            NpcAI npc = Character<NpcAI>("Npc" + i, new Vector3(), 60 + 20 * i, 3, 6);
            npc.speed = 3;
            Trigger(Child("Eyes", npc).AddComponent<NpcEyes>(), 12);
            Trigger(Child("Ears", npc).AddComponent<NpcEars>(), 20);
            npc.gameObject.SetActive(false);
            spawner.npcs[i] = npc.gameObject;
        }

        for (int number = 1; number <= 2; number++)
        {
            PackMemberAI member = Character<PackMemberAI>("Member" + number, player.transform.position, 100, 10, 15);
            member.memberNumber = number;
            member.speed = 6;
        }

        return player;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static GameObject Child(string name, Component parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static T Character<T>(string name, Vector3 position, float hp, float attackMin, float attackMax) where T : ICharacter
    {
        T character = new GameObject(name).AddComponent<T>();
        character.transform.position = position;
        character.gameObject.AddComponent<Animator>();
        character.gameObject.AddComponent<SphereCollider>();
        Child("Popup", character).AddComponent<TextMesh>();
        character.hpMax = hp;
        character.attackMin = attackMin;
        character.attackMax = attackMax;
        character.speed = 5;
        return character;
    }

    static void Trigger(Component sense, float radius)
    {
        SphereCollider trigger = sense.gameObject.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
    }
}
