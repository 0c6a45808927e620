using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : PlayerScene
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly built scene
    /// that includes the enemy.
    /// </summary>
    public EnemyTests() : base(withEnemy: true)
    {
    }

    NavMeshAgent agent => enemy.GetComponent<NavMeshAgent>();

    /// <summary>
    /// Looks the source up by tag on every call, so a test reads the current volume and playing
    /// flag.
    /// </summary>
    static AudioSource Music(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<AudioSource>();

    /// <summary>Opens the enemy's door and hides the player under cover until the enemy has lost him.</summary>
    GameObject WakeAndHide()
    {
        door.attemtOpen();
        // A plain box of the default unit size. The assertion two frames later shows it is enough
        // for the enemy to lose the player.
        GameObject cover = Level.Add<BoxCollider>("Cover", position: new Vector3(0, 2.5f, 0)).gameObject;
        Host.Frames(2);
        Assert.True(enemy.looseFromSight);
        return cover;
    }

    [Fact]
    public void ItsDoorOpeningWakesItToChaseTheGoalPlayingItsRunFrames()
    {
        // Before the door opens, ten frames leave the enemy at its start and keep it on an idle
        // frame.
        Host.Frames(10);
        Assert.Equal(new Vector3(0, 0, 10), enemy.transform.position);
        Assert.Contains(enemy.GetComponent<MeshFilter>().mesh, enemy.idleAnim);

        door.attemtOpen();
        Host.Frames(10);
        Assert.True(enemy.activated && Music("ChaseMusic").isPlaying);
        Assert.Equal(player.transform.position, agent.destination);
        // After ten frames the enemy has moved 0.4 along z toward the player, from 10 to 9.6.
        Assert.Equal(new Vector3(0, 0, 9.6f), enemy.transform.position);
        Mesh frame = enemy.GetComponent<MeshFilter>().mesh;
        Assert.Contains(frame, enemy.runAnim);
        // Five more frames must swap in another run frame, so the run animation is advancing and
        // not stuck on one mesh.
        Host.Frames(5);
        Assert.NotSame(frame, enemy.GetComponent<MeshFilter>().mesh);
    }

    [Fact]
    public void ItsTriggerWakesIt()
    {
        Enter(enemy.trigger.transform, player);
        // One frame after the player enters the trigger is enough for the enemy to wake.
        Host.Frame();
        Assert.True(enemy.activated);
    }

    [Fact]
    public void ItLosesAHidingPlayerPatrolsAndFindsHimAgainNearby()
    {
        door.attemtOpen();
        // A hundred frames of chase bring the enemy close, so that once the cover goes it can see
        // the player again.
        Host.Frames(100);
        GameObject cover = WakeAndHide();
        Assert.Equal(enemy.walkingSpeed, agent.speed);
        // In 300 lost frames the enemy falls back to patrolling, and the hide music rises above
        // 0.9.
        Host.Frames(300);
        Assert.True(enemy.patrolling && Music("HideMusic").volume > 0.9f);

        Object.Destroy(cover);
        // With the cover gone, three frames are enough for sight to return the enemy to running
        // speed and the chase.
        Host.Frames(3);
        Assert.False(enemy.looseFromSight);
        Assert.Equal(enemy.runningSpeed, agent.speed);
        Assert.Equal(player.transform.position, agent.destination);
    }

    [Fact]
    public void ALostEnemyFindsThePlayerInItsViewingRangeBySight()
    {
        // Here the cover goes at once while the enemy is still far away, so two frames later it is
        // still lost. Only the viewing range brings the player back into sight.
        Object.Destroy(WakeAndHide());
        Host.Frames(2);
        Assert.True(enemy.looseFromSight);
        // While lost, the scanning object points straight down.
        Assert.Equal(new Vector3(0, -1, 0), enemy.scanningObject.transform.forward);

        Enter(enemy.viewingRange.transform, player);
        Host.Frame();
        Assert.False(enemy.looseFromSight);
        Assert.Equal(enemy.runningSpeed, agent.speed);
    }

    [Fact]
    public void FlashingASearchingEnemyFromUnderCoverSendsItRunningToItsGoal()
    {
        enemy.goal = Level.Thing("Goal", position: new Vector3(0, 0, 30)).transform;
        WakeAndHide();
        // The second argument is the tag, so the player enters a box tagged EnableLight, which
        // turns his light on. Then the enemy enters the light's range.
        Enter(player, Level.Add<BoxCollider>("Light on", "EnableLight"));
        Enter(player.lightRange.transform, enemy);
        Host.Frame();
        Assert.False(enemy.looseFromSight);
        // A flashed enemy runs to its goal, not to the player.
        Assert.Equal(enemy.goal.position, agent.destination);
        Assert.Equal(enemy.runningSpeed, agent.speed);
    }

    [Fact]
    public void PatrolGoesRoundItsPointsAndWrapsAnIndexPastTheEnd()
    {
        // Set directly so Patrol acts without waking the enemy through its door.
        enemy.activated = true;
        // Index 5 is past the end of the patrol points, so the first call wraps and sends the
        // agent to point 0.
        enemy.patrolIndex = 5;
        enemy.Patrol();
        Assert.Equal(enemy.patrolPositions[0].position, agent.destination);
        enemy.Patrol();
        Assert.Equal(enemy.patrolPositions[1].position, agent.destination);
        // patrolIndex reads 0 while the destination is point 1, so the index does not name the
        // point just chosen.
        Assert.Equal(0, enemy.patrolIndex);
    }

    [Fact]
    public void ItOpensTheDoorsItTouchesButAKeyDoorOnlyOnceItsKeyIsTaken()
    {
        // The third argument names the message, OnTriggerStay here. One stay at the plain door
        // opens it.
        Enter(enemy, door, "OnTriggerStay");
        Assert.True(door.open);

        DoorHandler keyDoor = Level.KeyDoor(new Vector3(9, 0, 9), new Vector3(0, 1, 9));
        Host.Frame();
        // The key door stays shut while its key lies untaken; only after pickUp and a frame does
        // the same stay open it.
        Enter(enemy, keyDoor, "OnTriggerStay");
        Assert.False(keyDoor.open);
        keyDoor.key.pickUp();
        Host.Frame();
        Enter(enemy, keyDoor, "OnTriggerStay");
        Assert.True(keyDoor.open);
    }

    [Fact]
    public void ASightingSpawnsAnEnemyTheSecondSightingSendsItAndLeavingRemovesIt()
    {
        EnemySightning sighting = Level.Add<EnemySightning>("Sighting");
        sighting.enemy = enemy.gameObject;
        sighting.spawn = Level.Thing("Spawn", position: new Vector3(0, 0, 15)).transform;
        sighting.destination = Level.Thing("Destination", position: new Vector3(0, 0, 25)).transform;
        LeaveTrigger leave = Level.Add<LeaveTrigger>("Leave");
        sighting.leaveTrigger = leave.gameObject;
        sighting.openTheseDoors = new[] { door.gameObject };
        EnemySightning_2 second = Level.Add<EnemySightning_2>("Second sighting");
        second.spawnTrigger = sighting.gameObject;
        // Entering the sighting spawns a copy of the enemy at the spawn point, hands the copy to
        // the leave trigger and swings the listed door to 90 degrees.
        Enter(sighting, player);
        GameObject spawned = sighting.instEnemy;
        Assert.NotSame(enemy.gameObject, spawned);
        Assert.Equal(new Vector3(0, 0, 15), spawned.transform.position);
        Assert.Same(spawned, leave.enemy);
        Assert.Equal(90, door.transform.localEulerAngles.y, 3);

        // The second sighting sends the copy walking to the destination.
        Enter(second, player);
        Assert.Equal(new Vector3(0, 0, 25), spawned.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(enemy.walkingSpeed, spawned.GetComponent<NavMeshAgent>().speed);
        Enter(leave, player);
        // Leaving removes only the spawned copy; the scene's own enemy remains.
        Assert.True(spawned == null && enemy != null);
    }

    [Fact]
    public void AnEnemyEnteringAKillVolumeIsRemovedAndTheMusicFades()
    {
        EnemyKillVolume volume = Level.Add<EnemyKillVolume>("Kill volume");
        volume.DoMuteMusic = true;
        Host.Frame();
        Enter(volume, enemy);
        // A hundred frames give the muted chase and hide music time to fade below 0.1.
        Host.Frames(100);
        Assert.True(enemy == null);
        Assert.True(Music("ChaseMusic").volume < 0.1f && Music("HideMusic").volume < 0.1f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AKillVolumeWithUseTagRemovesTheEnemyOfItsTagWhenItOrThePlayerEnters(bool enemyEnters)
    {
        enemy.tag = "Second enemy";
        EnemyKillVolume volume = Level.Add<EnemyKillVolume>("Kill volume", "KillVolume");
        volume.useTag = true;
        volume._tag = "Second enemy";
        Host.Frame();
        // Whichever of the two enters, the enemy with the matching tag is removed and the volume
        // itself stays.
        Enter(volume, enemyEnters ? enemy : player);
        Assert.True(enemy == null && volume != null);
    }

    [Fact]
    public void APatrolGroupTriggerHandsItsPointsToTheEnemyAndSendsALostOneThere()
    {
        // With seed 1, Patrol picks walking, so the run comes from RunToGroup.
        WakeAndHide();
        PatrolGroupTrigger group = Level.Add<PatrolGroupTrigger>("Patrol group");
        group.patrolPositions = new[] { Level.Thing("Far point", position: new Vector3(40, 0, 0)).transform };
        Host.Frame();
        // Seeded just before the entry, so the random choice made inside it is fixed.
        Random.InitState(1);
        Enter(group, player);
        // The enemy takes the very same array, not a copy.
        Assert.Same(group.patrolPositions, enemy.patrolPositions);
        Assert.Equal(new Vector3(40, 0, 0), agent.destination);
        Assert.Equal(enemy.runningSpeed, agent.speed);
    }
}
