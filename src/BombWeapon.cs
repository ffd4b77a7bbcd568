/*
 * Bomb weapon that also draws its blast area. DropBomb starts a manager coroutine, which either
 * runs a drop right away or allows only one at a time. Each drop plays a sound, spawns a bomb and
 * draws a flat polygon mesh under it, either a filled disc or a ring. After bomb_delay it clears
 * the mesh, damages tagged enemies (and optionally the player) within bomb_radius, then removes
 * the bomb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombWeapon : MonoBehaviour
{
    public float bomb_delay = 2f;
    public float bomb_radius = 3f;
    public float bomb_damage = 1f;
    public bool bombs_can_hurt_player = true;
    public AudioClip bomb_use_sound_clip;

    public AudioClip bomb_explosion_sound_clip;

    Inventory inventory;
    GameObject bomb_prefab;
    public GameObject bomb_AoE;

    public bool can_use_multiple_bombs;
    bool bomb_currently_active; // if user can't use multiple bombs, it can only release one at a time

    GameObject player;

    Mesh mesh;

    /// <summary>
    /// Shape settings for the area mesh; polygonPoints and polygonTriangles are overwritten on
    /// every draw.
    /// </summary>
    public Vector3[] polygonPoints;
    public int[] polygonTriangles;
    public bool isFilled;
    public int polygonSides;
    public float polygonRadius;
    public float centerRadius;

    void Start()
    {
        inventory = GetComponent<Inventory>(); // NOT USED RIGHT NOW
        bomb_prefab = GameObject.Find("BombWeaponPrefab");
        player = GameObject.Find("Player");

        mesh = new Mesh();
        // One mesh object is shared by every draw, so a new drop redraws over the area of any bomb
        // still pending.
        bomb_AoE.GetComponent<MeshFilter>().mesh = mesh;

    }

    private void DrawMesh()
    {
        if (isFilled)
        {
            DrawFilled(polygonSides, polygonRadius);
        }
        else
        {
            DrawHollow(polygonSides, polygonRadius, centerRadius);
        }
    }

    /// <summary>
    /// Builds a triangle fan over the points of one ring.
    /// </summary>
    private void DrawFilled(int sides, float radius)
    {
        polygonPoints = GetCircumferencePoints(sides, radius).ToArray();
        polygonTriangles = DrawFilledTriangles(polygonPoints);

        mesh.Clear();
        mesh.vertices = polygonPoints;
        mesh.triangles = polygonTriangles;
    }

    /// <summary>
    /// The vertex array holds the outer ring first and then the inner ring, so outer index i pairs
    /// with inner index i + sides.
    /// </summary>
    private void DrawHollow(int sides, float outerRadius, float innerRadius)
    {
        List<Vector3> points = new List<Vector3>();
        List<Vector3> ring = GetCircumferencePoints(sides, outerRadius);
        points.AddRange(ring);

        ring = GetCircumferencePoints(sides, innerRadius);
        points.AddRange(ring);

        polygonPoints = points.ToArray();
        polygonTriangles = DrawHollowTriangles(polygonPoints);

        mesh.Clear();
        mesh.vertices = polygonPoints;
        mesh.triangles = polygonTriangles;

    }

    private int[] DrawHollowTriangles(Vector3[] points)
    {
        // Half the vertex count equals the side count, because both rings have the same number of
        // points.
        int arrayLength = points.Length / 2;
        List<int> triangles = new List<int>();
        for (int i = 0; i < arrayLength; i++)
        {
            // Outer A vertex
            int outerA = i;

            // Inner A vertex
            int innerA = i + arrayLength;

            triangles.Add(outerA);
            triangles.Add(innerA);
            // The modulo makes the last segment join back to vertex 0, closing the ring.
            triangles.Add((i + 1) % arrayLength);

            // The second triangle fills the rest of the segment and keeps the first one's
            // winding, so both face the camera.
            triangles.Add((i + 1) % arrayLength);
            triangles.Add(innerA);
            triangles.Add(arrayLength + (i + 1) % arrayLength);
        }
        return triangles.ToArray();
    }

    List<Vector3> GetCircumferencePoints(int sides, float radius)
    {
        List<Vector3> points = new List<Vector3>();
        // The points run counterclockwise in the xy plane starting on +x. For sides = 4 the step
        // is pi/2, giving (r,0), (0,r), (-r,0) and (0,-r).
        float anglePerSide = 1f / sides;
        float fullCircle = Mathf.PI * 2;
        float angleInRadians = anglePerSide * fullCircle;
        for (int i = 0; i < sides; i++)
        {
            float currentAngle = angleInRadians * i;
            float x = Mathf.Cos(currentAngle) * radius;
            float y = Mathf.Sin(currentAngle) * radius;
            points.Add(new Vector3(x, y, 0));
        }
        return points;
    }

    int[] DrawFilledTriangles(Vector3[] points)
    {
        // A fan from vertex 0 needs sides - 2 triangles; 5 sides give 3. Each triangle lists its
        // vertices opposite to the order the points were generated.
        int numOfTriangles = points.Length - 2;
        List<int> triangles = new List<int>();
        for (int i = 0; i < numOfTriangles; i++)
        {
            triangles.Add(0);
            triangles.Add(i + 2);
            triangles.Add(i + 1);
        }
        return triangles.ToArray();
    }

    IEnumerator DropBombCoroutine()
    {

        AudioSource.PlayClipAtPoint(bomb_use_sound_clip, Camera.main.transform.position);
        GameObject bomb = Instantiate(bomb_prefab, transform.position, Quaternion.identity);
        // The area sits one unit lower on z than the bomb.
        bomb_AoE.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1);
        DrawMesh();

        yield return new WaitForSeconds(bomb_delay);

        // Clearing the mesh hides the area at detonation.
        mesh.Clear();

        // Damage enemies in range
        GameObject[] all_enemies = GameObject.FindGameObjectsWithTag("enemy");
        foreach (GameObject e in all_enemies)
        {
            // Range is measured from the bomb's spot at the moment it explodes.
            if (Vector3.Distance(bomb.transform.position, e.transform.position) <= bomb_radius)
            {
                DamageTaker c_dmg = e.GetComponent<DamageTaker>();
                if (c_dmg != null)
                {
                    // Damage is sent with a zero direction vector.
                    c_dmg.StartTryingTakingDamage(bomb_damage, Vector2.zero);
                }
            }
        }


        // Damage player if configured
        if (bombs_can_hurt_player)
        {
            if (Vector3.Distance(bomb.transform.position, player.transform.position) <= bomb_radius)
            {
                DamageTaker c_dmg = player.GetComponent<DamageTaker>();
                if (c_dmg != null)
                {
                    c_dmg.StartTryingTakingDamage(bomb_damage, Vector2.zero);
                }
            }
        }
        AudioSource.PlayClipAtPoint(bomb_explosion_sound_clip, Camera.main.transform.position);
        
        Destroy(bomb);
    }

    IEnumerator DropBombManager()
    {
        // With multiple bombs allowed, each drop runs on its own and nothing is tracked.
        if (can_use_multiple_bombs)
        {
            StartCoroutine(DropBombCoroutine());
        }
        else
        {
            if (!bomb_currently_active)
            {
                bomb_currently_active = true;
                // Yielding on the inner coroutine waits for the explosion, so the flag clears only
                // after that drop has finished.
                yield return StartCoroutine(DropBombCoroutine());
                bomb_currently_active = false;
            }
        }
    }


    public void DropBomb()
    {
        StartCoroutine(DropBombManager());
    }


}
