using UnityEngine;

public static class ExtensionMethods
{

    //enemy hp can be changed here
    // Enemy hp here is the pre-scaling base; getEnemyHp scales it by player count.
    //use name of enemies, which are in enemies script
    public static int followingEnemyHp = 2;
    public static int tankHp = 20;
    public static int boss1Hp = 900;
    public static int turretHp = 15;
    public static int destructoDiscHp = 25;
    public static int suicideEnemyHp = 1;
    public static int spawnerHp = 30;

    /// <summary>
    /// Static initialisers run once on first use of this class; a master spawned later or a scene
    /// change leaves these stale or null.
    /// </summary>
    static GameObject sfxMaster = GameObject.FindGameObjectWithTag("SFXMaster");
    static GameObject bgmMaster = GameObject.FindGameObjectWithTag("BGMMaster");

    public static void LookAt2D(this Transform transform, Vector2 target)
    {
        Vector2 relative = transform.position;

        // The vector from the relative transform to the target position
        Vector2 direction = target - relative;

        // Rotation needed to look along that vector, also bringing in any
        // rotations applied by the relative
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public static void LookAt2D(this Transform transform, Vector2 target, float speed)
    {
        // speed scales the Slerp fraction per frame, so larger speed turns faster; at or above 1
        // per frame it snaps.
        Vector2 relative = transform.position;

        // The vector from the relative transform to the target position
        Vector2 direction = target - relative;

        // Rotation needed to look along that vector, also bringing in any
        // rotations applied by the relative
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        //Here is where the smoothing is happening exactly > Quaternion.Slerp
        transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * speed);
    }

    public static GameObject findPlayer()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            return GameObject.FindGameObjectWithTag("Player");
        }
        return null;
    }

    public static GameObject[] findPlayers()
    {
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            // Returns null rather than an empty array when nothing carries the tag.
            return GameObject.FindGameObjectsWithTag("Player");
        }
        return null;
    }

    public static GameObject[] findObjectsWithTag(string tag)
    {
        if (GameObject.FindGameObjectWithTag(tag) != null)
        {
            return GameObject.FindGameObjectsWithTag(tag);
        }
        return null;
    }

    public static GameObject FindClosestTag(this Transform transform, string tag)
    {
        if (GameObject.FindGameObjectWithTag(tag) != null)
        {
            // find all objects with tag
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(tag);
            GameObject closestTransform = null;
            // set distance to max number
            float distance = Mathf.Infinity;
            // wonder where we are
            Vector2 position = transform.position;
            //foreach tags
            foreach (GameObject go in gameObjects)
            {
                // wanna know where they are
                Vector2 diff = go.transform.position - (Vector3)position;
                // calculate distance between asker and target
                float curDistance = diff.sqrMagnitude;
                // find out if target I found is closest than closest target
                if (curDistance < distance)
                {
                    // change closest transform from last target to current target
                    closestTransform = go;
                    // set distance if this is lesser
                    distance = curDistance;
                }
            }
            // give him closest transform to you.
            return closestTransform;
        }
        return null;
    }

    //all enemies under parent get +50% health
    public static void difficultyUp(GameObject parent)
    {
        EnemiesScript[] enemies = parent.GetComponentsInChildren<EnemiesScript>(true);

        foreach (EnemiesScript i in enemies)
        {
            i.hp = Mathf.RoundToInt(i.hp * 1.5f);
            i.hpScale *= 1.5f;
        }

    }

    public static int getEnemyHp(string enemyName)
    {
        // An unknown name keeps 0 hp, so the enemy dies to its first hit.
        float hp = 0;
        switch (enemyName)
        {
            case "FollowingEnemy":
                hp = followingEnemyHp;
                break;
            case "Tank":
                hp = tankHp;
                break;
            case "Turret":
                hp = turretHp;
                break;
            case "Boss1":
                hp = boss1Hp;
                break;
            case "DestructoDisc":
                hp = destructoDiscHp;
                break;
            case "SuicideEnemy":
                hp = suicideEnemyHp;
                break;
            case "Spawner":
                hp = spawnerHp;
                break;
        }
        // Only exactly two starting players raise hp; example: Tank 20 becomes 30. Needs a
        // GameMaster in the scene.
        if(GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().playerCountAtStart == 2)
        {
            hp *= 1.5f;
        }

        return Mathf.RoundToInt(hp);
      
    }

    public static void playSfx(int soundID)
    {
        if(sfxMaster != null)
        {
            sfxMaster.GetComponent<SFXMaster>().playSfx(soundID);
        }
    }

    public static void playSfx(int soundID, AudioSource source)
    {

        // Unlike the other overloads, this does not check sfxMaster and throws if it is missing.
        AudioClip sound = sfxMaster.GetComponent<SFXMaster>().soundEffects[soundID];

            source.PlayOneShot(sound);

    }

    public static void playSfx(int soundID, AudioSource source ,float volume)
    {

        AudioClip sound = sfxMaster.GetComponent<SFXMaster>().soundEffects[soundID];
        float setting = getSfxVolume();
        // Example: volume 0.5 with setting 0.8 plays at 0.4.
        volume = volume * setting;

        source.PlayOneShot(sound, volume);
    }

    public static void playSfx(int soundID, float volume)
    {
        if (sfxMaster != null)
        {
            float setting = getSfxVolume();
            volume = volume * setting;
            sfxMaster.GetComponent<SFXMaster>().playSfx(soundID, volume);

        }
    }

    public static void playBgm(int bgmID)
    {
        if(bgmMaster != null)
        {
            bgmMaster.GetComponent<BGMMaster>().playSound(bgmID, 0, false, 0);
        }
    }

    public static void stopBGM()
    {
        if (bgmMaster != null)
        {
            bgmMaster.GetComponent<BGMMaster>().stopSound();
        }
    }

    public static void fadeOutBgm()
    {
        if(bgmMaster != null)
        {
            bgmMaster.GetComponent<BGMMaster>().fadeOutVolume();
        }
    }

    public static void stopOnDestroyedScripts()
    {
        var interactables = Object.FindObjectsOfType<OnDestroyedScript>();
        foreach (OnDestroyedScript i in interactables)
        {
            i.doNothingWhenDestroyed();
        }
    }
    /// <summary>
    /// Kills all non-player OnDestroyedScript holders, which still fire their death effects, then
    /// notifies players.
    /// </summary>
    public static void endStage()
    {
        var interactables = Object.FindObjectsOfType<OnDestroyedScript>();
        foreach (OnDestroyedScript i in interactables)
        {
            // Player bullets also have OnDestroyedScript and are destroyed here too.
            if(i.tag != "Player")
            {
                i.die();
            }
        }

        var interactables2 = Object.FindObjectsOfType<PlayerScript>();
        foreach (PlayerScript i in interactables2)
        {
            i.endStage();
        }
    }

    public static float getSfxVolume()
    {
        if(sfxMaster != null)
        {
            return sfxMaster.GetComponent<AudioSource>().volume;
        }
        // Without an SFXMaster the volume is 0, silencing sources set from this.
        return 0;
    }
}
