/*
 * Pauses or resumes the enemies: both calls switch every MonoBehaviour on each active object
 * tagged Enemies off or on, so the player loop skips their Update.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public void Pause_Game()
    {
        Set_enemies(false);
    }

    public void Resume_Game()
    {
        Set_enemies(true);
    }

    void Set_enemies(bool enable)
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemies"))
        {
            foreach (MonoBehaviour script in enemy.GetComponents<MonoBehaviour>())
            {
                script.enabled = enable;
            }
        }
    }
}
