/*
 * Draws red editor gizmo lines between this object's child transforms in hierarchy order. Children
 * A, B and C give lines A–B and B–C.
 */
using UnityEngine;
using System;

public class PathShow : MonoBehaviour
{

    public Transform[] Nodes;

    void OnDrawGizmos()
    {
        Nodes = transform.GetComponentsInChildren<Transform>();

        Transform[] node = Array.FindAll(Nodes, child => child.name != name);

        Gizmos.color = Color.red;

        for (int i = 0; i < node.Length - 1; i++)
        {
            Gizmos.DrawLine(node[i].position, node[i + 1].position);
        }
    }
}
