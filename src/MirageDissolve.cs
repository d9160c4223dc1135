/*
 * Breaks a mesh into separate triangles and animates them drifting apart, as a dissolve effect.
 * Start gives every triangle corner its own vertex, so triangles can move independently. It also
 * records the source geometry, a center point and a random delay per entry. StartDissolve runs the
 * UpdateMesh coroutine once per cycle. Restart rebuilds the unwelded mesh from the stored source
 * data. OnDestroy stops the coroutine and frees the mesh instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MirageDissolve : MonoBehaviour
{
    public Vector2 range = new Vector2(0.1f, 1.0f);
    public float speed = 0.5f;

    public float DissolveRadius = 1;

    private float[] randomTimes;

    Mesh mesh;
    Vector3 massCenter;

    Vector3[] sourceVerts;
    Vector2[] sourceUVs;
    int[] sourceIndices;

    List<Vector3> newVertices;
    List<Vector2> newUVs;
    int[] newIndices;

    /// <summary>
    /// Guards StartDissolve so only one coroutine runs per cycle; Restart clears it.
    /// </summary>
    bool dissolved;

    Coroutine updateCoroutine;

    public bool isAutoDissolve;

    // Use this for initialization
    void Start()
    {
        // Reading MeshFilter.mesh gives this object its own mesh instance, which is why OnDestroy
        // destroys it.
        mesh = GetComponent<MeshFilter>().mesh;

        float size = 0.1f;
        mesh.bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(1, 1, 1) * size);

        int i = 0;

        mesh.RecalculateBounds();
        mesh.MarkDynamic();

        time = 0;

        sourceIndices = mesh.GetTriangles(0);
        sourceVerts = mesh.vertices;

        sourceUVs = mesh.uv;

        newIndices = new int[sourceIndices.Length];
        newVertices = new List<Vector3>();
        newUVs = new List<Vector2>();

        massCenter = new Vector3(0, 0, 0);



        // Each index entry becomes a new vertex, and newIndices is just 0..n-1. A mesh with 2
        // triangles sharing an edge therefore becomes 6 vertices. UVs are all zeroed.
        for (i = 0; i < sourceIndices.Length; i++)
        {
            newIndices[i] = i;
            newVertices.Add(sourceVerts[sourceIndices[i]]);
            massCenter += sourceVerts[sourceIndices[i]];

            newUVs.Add(Vector2.zero);
        }

        // Averages the corners, so a vertex shared by several triangles counts once for each
        // triangle it belongs to.
        massCenter /= sourceIndices.Length;

        mesh.SetVertices(newVertices);
        mesh.SetTriangles(newIndices, 0);
        mesh.SetUVs(0, newUVs);

        mesh.RecalculateNormals();
        mesh.MarkDynamic();

        // store the random time for all the vertices
        randomTimes = new float[newVertices.Count];
        for (i = 0; i < newVertices.Count; i++)
        {
            // Delays between 0 and 1.5. UpdateMesh reads them per triangle through i/3, so all
            // three corners of a triangle start together.
            randomTimes[i] = Random.Range(0, 1.5f);
        }

        dissolved = false;

        if (isAutoDissolve)
        {
            StartDissolve();
        }
    }

    void OnDestroy()
    {

        dissolved = false;

        if (updateCoroutine!=null)
        {
            StopCoroutine(updateCoroutine);
        }
        // Frees the per-object mesh copy created by reading MeshFilter.mesh in Start.
        Destroy(mesh);
    }

    public void StartDissolve()
    {
        if (dissolved == false)
        {
            time = 0;
            updateCoroutine = StartCoroutine(UpdateMesh());
            dissolved = true;
        }
    }

    float time;

    public void Restart()
    {
        time = 0;
        dissolved = false;

        if (updateCoroutine != null)
        {
            StopCoroutine(updateCoroutine);
        }

        int i;
        newVertices.Clear();
        newUVs.Clear();

        // Rebuilds from the source arrays, not the moved vertices, so the mesh returns to its
        // undissolved shape.
        for (i = 0; i < sourceIndices.Length; i++)
        {
            newIndices[i] = i;
            newVertices.Add(sourceVerts[sourceIndices[i]]);

            newUVs.Add(Vector2.zero);
        }

        mesh.SetVertices(newVertices);
        mesh.SetTriangles(newIndices, 0);
        mesh.SetUVs(0, newUVs);

        mesh.RecalculateNormals();

        //Start new dissolve cycle if autoDissolve is on
        if (isAutoDissolve)
        {
            StartDissolve();
        }
    }

    /// <summary>
    /// Alternative animation: each vertex sinks along the local rotation by an amount clamped from
    /// its source height minus time, with no outward push.
    /// </summary>
    IEnumerator UpdateMesh2()
    {

        mesh = GetComponent<MeshFilter>().mesh;

        int i;
        for (; ; )
        {

            time += 0.05f;
            for (i = 0; i < sourceIndices.Length; i++)
            {
                newIndices[i] = i;
                Vector3 l = new Vector3(0, -Mathf.Clamp(sourceVerts[sourceIndices[i]].y - time, 0, 1), 0);

                Vector3 v = sourceVerts[sourceIndices[i]] - massCenter;
                v.Normalize();

                l = transform.localRotation * l;
                newVertices[i] = newVertices[i] - l * Time.deltaTime;

            }

            mesh.SetVertices(newVertices);
            mesh.SetTriangles(newIndices, 0);
            mesh.RecalculateNormals();

            if (time > 2)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.05f);
        }


    }

    IEnumerator UpdateMesh()
    {

        mesh = GetComponent<MeshFilter>().mesh;

        int i;
        for (; ; )
        {
            // Time advances a fixed 0.05 per step, matched by the 0.05 s wait below. The animation
            // therefore lasts about 2 seconds of steps, while per-step movement still scales with
            // Time.deltaTime.
            time += 0.05f;
            for (i = 0; i < sourceIndices.Length; i++)
            {
                newIndices[i] = i;

                // A triangle moves only once time passes half its random delay, i.e. somewhere
                // between 0 and 0.75.
                if (time > randomTimes[i / 3] / 2)
                {
                    Vector3 deltaPos = new Vector3(0, randomTimes[i / 3] * speed * Time.deltaTime, 0);
                    Vector3 force = sourceVerts[sourceIndices[i]] - massCenter;
                    force.Normalize();
                    if (time < Mathf.PI / 6)
                    {
                        // Pushes the corner away from the center while time < PI/6 (about 0.52).
                        // Cos(3*time) falls from 1 to 0 over that span, so the burst fades out.
                        // Dividing by the scale magnitude keeps the spread similar for scaled
                        // objects.
                        deltaPos -= force * Time.deltaTime * 6 / transform.localScale.magnitude * DissolveRadius * Mathf.Cos(time * 3);
                    }
                    deltaPos = transform.localRotation * deltaPos;

                    // Subtracting the positive y offset moves the triangle down, and subtracting
                    // the negated force moves it outward.
                    newVertices[i] = newVertices[i] - deltaPos;
                }
            }

            mesh.SetVertices(newVertices);
            mesh.SetTriangles(newIndices, 0);
            mesh.RecalculateNormals();

            if (time > 2)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.05f);
        }


    }
}
