using UnityEngine;

// Does the engine's part: builds the scene, runs about a minute of it and plays the player's controls.
PlayerController player = ExampleScene.Build();
NpcSpawnController spawner = player.GetComponent<NpcSpawnController>();
Animator member = GameObject.Find("Member1").GetComponent<Animator>();
player.OnHpChanged += hp => Debug.Log("Player HP " + hp);
spawner.OnTargetSpawned += () =>
{
    GameObject spawned = spawner.targetNpc;
    Debug.Log("spawned " + spawned.name + " at " + spawned.transform.position);
    spawned.GetComponent<ICharacter>().OnHpChanged += hp => Debug.Log(spawned.name + " HP " + hp);
};

player.currentSpeed = 1;
GameLoop.Run(1);
Account.Level = 12;

while (spawner.targetNpc == null)
{
    GameLoop.Step();
}

GameObject target = spawner.targetNpc;

while (Vector3.Distance(player.transform.position, target.transform.position) > 5)
{
    Vector3 way = target.transform.position - player.transform.position;
    player.transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
    GameLoop.Step();
}

player.currentSpeed = 0;

while (target.GetComponent<ICharacter>().IsAlive())
{
    player.Attack(target);
    GameLoop.Run(1);
}

player.Eat(target);

while (!member.GetBool(new HashIDs().eat))
{
    GameLoop.Step();
}

Debug.Log("the pack eats");
GameLoop.Run(45);
