/*
 * Spawns random food prefabs at this object's position and tracks live foods so they can be
 * cleared. Spawn starts CreateFood, which loops until the game reports death and pauses at zero
 * speed. Add and Dead keep the list in step, and RefreshAll stops spawning and clears the list one
 * frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FoodsManager : MonoBehaviour
{
    public static FoodsManager m_Instance;
    private Transform m_Transform;

    public List<Foods> m_Foods;
    public List<GameObject> m_ListObjFoods;
    public static FoodsManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = GameObject.FindObjectOfType<FoodsManager>();
            }
            return FoodsManager.m_Instance;
        }
    }
    void Start()
    {
        m_Transform = this.transform;
        m_Instance = this;
    }
    public void Spawn()
    {
        StartCoroutine(CreateFood());
    }
    public IEnumerator CreateFood()
    {
        var game = Game.Instance;
        // Read once before the loop, so later spawn-time changes only apply after CreateFood
        // restarts.
        var spawnDelay = game.GetSpawnTime(null);
        yield return new WaitForSeconds(2f);
        while (!game.isDead)
        {
            if (game.GetSpeed() != 0)
            {
                var food = m_ListObjFoods[Random.Range(0, m_ListObjFoods.Count)];
                var newObjFood = Instantiate(food, m_Transform.position, Quaternion.identity);
                newObjFood.SendMessage("InitFood");
                yield return new WaitForSeconds(spawnDelay + 1);
            }
            else
            {
                // Waits here while the game is stopped, so no food spawns at zero speed.
                yield return new WaitUntil(() => Game.Instance.GetSpeed() != 0);
            }

        }
    }

    public void Dead(Foods food)
    {
        m_Foods.Remove(food);
        food.Dead();
    }
    public void RefreshAll()
    {
        StopAllCoroutines();
        StartCoroutine(RemoveObject());
    }
    public void Add(Foods food)
    {
        m_Foods.Add(food);
    }
    private IEnumerator RemoveObject()
    {
        yield return new WaitForEndOfFrame();
        while (m_Foods.Count > 0)
        {
            // Destroyed (null) entries are skipped but still removed, so the list shrinks every
            // pass.
            if (m_Foods[0] != null)
            {
                m_Foods[0].Dead();
            }
            m_Foods.RemoveAt(0);
        }
    }
}
