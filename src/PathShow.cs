using UnityEngine;
using System;

public class PathShow : MonoBehaviour
{

    public Transform[] Nodes;

    void OnDrawGizmos()
    {
        Nodes = transform.GetComponentsInChildren<Transform>();

        GameObject parent = this.gameObject;

        Transform[] node = Array.FindAll<Transform>(Nodes, child => {if (child.name != parent.name) {return true;} return false;});

        Gizmos.color = Color.red;

        for (int i = 0; i < node.Length - 1; i++)
        {
            Gizmos.DrawLine(node[i].position, node[i + 1].position);
        }
    }
}
