using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Prepared dice totals, each the sum of two six-sided dice. Their readers wrap at 1000, so each list
/// holds 1000 totals.
/// </summary>
public class RandomNumber : MonoBehaviour
{
    public List<int> listRandomPlayerA = new List<int>();
    public List<int> listRandomDoubles = new List<int>();
    public List<int> listRandomLuckyDice = new List<int>();

    void Awake()
    {
        for (int i = 0; i < 1000; i++)
        {
            listRandomPlayerA.Add(Random.Range(1, 7) + Random.Range(1, 7));
            listRandomDoubles.Add(Random.Range(1, 7) + Random.Range(1, 7));
            listRandomLuckyDice.Add(Random.Range(1, 7) + Random.Range(1, 7));
        }
    }
}
