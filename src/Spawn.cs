/*
 * Spawns Waves waves after StartTime. Each wave is SpawnOneWave randomly chosen Monster prefabs at
 * one spawn point picked at random per wave, with a TimeWave wait before each spawn and
 * TimeNextWave between waves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Spawn : MonoBehaviour {

    public GameObject[] Monster;
    public int Waves;
    public int SpawnOneWave;
    public int MaxMonster;
    public float TimeWave;
    public float TimeNextWave;
    public float StartTime;
    public Transform[] SpawnPosition;
    List<GameObject> Monsters = new List<GameObject>();
    int monsterCount;
    int j,i = 0;

    void Start()
    {
        StartCoroutine(SpawnMonster());
    }
    void Update()
    {

    }
    IEnumerator SpawnMonster()
    {
        yield return new WaitForSeconds(StartTime);
        while (j < Waves)
        {
            int randomSpawn = Random.Range(0, SpawnPosition.Length);
            while (i < SpawnOneWave)
            {
                // Counts live monsters on this pass; while MaxMonster or more exist, nothing
                // spawns and the check repeats next frame. monsterCount is reset to zero after
                // each pass.
                foreach (GameObject mon in Monsters)
                {
                    if (mon != null)
                    {
                        monsterCount++;
                    }
                }
                if (monsterCount < MaxMonster)
                {
                    yield return new WaitForSeconds(TimeWave);
                    GameObject cur = Instantiate(Monster[Random.Range(0, Monster.Length)], SpawnPosition[randomSpawn].position, Quaternion.identity);
                    cur.SetActive(true);
                    Monsters.Add(cur);
                    i++;
                }
                    monsterCount = 0;
                yield return null;
            }
            j++;
            // i is a field, so it must be reset for the next wave.
            i = 0;
            yield return new WaitForSeconds(TimeNextWave);
        }
    }
}
