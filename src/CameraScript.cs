/*
 * Steers an orthographic camera at z -10. It frames the midpoint of two players and sizes itself
 * by their distance, or follows a single player at minSize, or, after bossCamera(true, target),
 * moves to the boss and zooms out toward bossCameraSize. savedDistance carries the size between
 * steps so that changes ease by 0.1 per step. A requested shake replaces following for about 30
 * steps, and nothing moves while follow is false.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    GameObject player1;
    GameObject player2;
    GameObject boss;
    public float maxSize = 10;
    public float minSize = 6.5f;
    public float bossCameraSize;
    bool bossTime;
    Vector3 player1Pos, player2Pos;
    public float speed;
    public float zoomSpeed;
    float distance;
    float savedDistance;
    public bool follow = true;
    Camera mainCamera;
    int count;
    bool shaking;
    Vector3 originalPosition;
    public float shakeTime = 3f;
    // Start is called before the first frame update
    void Start()
    {
        findPlayers();
        mainCamera = GetComponent<Camera>();
        mainCamera.orthographicSize = minSize;
        savedDistance = mainCamera.orthographicSize;
    }
    void FixedUpdate()
    {
        if (follow)
        {
            if (!shaking)
            {
                if (bossTime)
                {
                    // A destroyed boss ends boss mode, and player tracking resumes on the next
                    // step.
                    if(boss == null)
                    {
                        bossTime = false;
                        findPlayers();
                        return;
                    }
                    // Moves 0.1 units per step toward the boss while the size grows by 0.1 per
                    // step up to bossCameraSize.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(boss.transform.position.x, boss.transform.position.y, -10), 0.1f);
                    mainCamera.orthographicSize = savedDistance;
                    if (savedDistance < bossCameraSize)
                    {
                        savedDistance += 0.1f;
                    }
                }
                else
                {
                    if (player1 != null && player2 != null)
                    {
                        player1Pos = new Vector3(player1.transform.position.x, player1.transform.position.y, -10);
                        player2Pos = new Vector3(player2.transform.position.x, player2.transform.position.y, -10);
                        // The midpoint of the two players: player2's position plus half the vector
                        // from it to player1.
                        transform.position = ((player1Pos - player2Pos) * 0.5f) + player2Pos;
                        distance = Vector3.Distance(player1Pos, player2Pos);
                        // Between the bounds the size equals the distance: players 8 units apart
                        // with minSize 6.5 and maxSize 10 give size 8. Above maxSize the size
                        // keeps its last value.
                        if (distance > minSize && distance < maxSize)
                        {
                            savedDistance = distance;
                            mainCamera.orthographicSize = savedDistance;
                        }
                        // Below minSize the size shrinks by 0.1 per step toward minSize instead of
                        // jumping, which also eases out of the boss zoom.
                        if (distance < minSize)
                        {
                            if (savedDistance > minSize)
                            {
                                savedDistance -= 0.1f;
                            }
                            mainCamera.orthographicSize = savedDistance;
                        }
                    }
                    else
                    {
                        if (player1 == null && player2 == null)
                        {
                            findPlayers();
                        }
                        else
                        {
                            // A lone survivor in player2 is moved to player1, and the camera moves
                            // toward it by speed units per step at minSize.
                            if (player1 == null)
                            {
                                player1 = player2;
                                player2 = null;
                            }
                            mainCamera.orthographicSize = minSize;
                            transform.position = Vector3.MoveTowards(transform.position, new Vector3(player1.transform.position.x, player1.transform.position.y, -10), speed);
                        }
                    }
                }
            }
            
            if (shaking)
            {
                // shakeTime 3 less 0.1 per step gives about 30 steps of jitter of up to 0.2 units
                // per axis. The offsets add up because following is skipped meanwhile, and
                // shakeTime is reset to 3 for the next shake.
                shakeTime -= 0.1f;
                if(shakeTime > 0)
                {
                    transform.Translate(new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0));
                }
                else
                {
                    shakeTime = 3;
                    shaking = false;
                }
            }
        }
    }
    public void findPlayers()
    {
        // Only the first two entries are stored, and count restarts at 0 for the next call; a null
        // array leaves both slots unchanged.
        GameObject[] players = ExtensionMethods.findPlayers();
        if (players != null)
        {
            foreach (GameObject obj in players)
            {
                if (count == 0)
                {
                    player1 = obj;
                }
                else if (count == 1)
                {
                    player2 = obj;
                }
                count += 1;
            }
            count = 0;
        }
    }
    public void setFollow(bool set)
    {
        if (set)
        {
            follow = true;
        }
        else
        {
            follow = false;
        }
    }
    public void bossCamera(bool set, GameObject target)
    {
        if (set)
        {
            if (target != null)
            {
                boss = target;
                bossTime = true;
            }
        }
        else
        {
            bossTime = false;
        }
    }
    public void shakeCamera()
    {
        shaking = true;
    }
}
