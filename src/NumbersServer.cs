/*
 * Keeps one persistent instance holding fixed numeric tables, one list per game, filled only by
 * the first instance's Awake. Later copies destroy themselves before adding anything, so the lists
 * are never filled twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumbersServer : MonoBehaviour
{
    private static NumbersServer instance;

    public List<int> valueDoubles = new List<int>();
    public List<int> valueLucky = new List<int>();
    public List<float> valueTrio = new List<float>();
    public List<int> valueUnderOver = new List<int>();

    
    void Awake()
    {
        //************************************ SINGLETON INITIALIZATION METHOD ************************************
        //If NumbersServer doesn't exist, set it, don't destroy it going to new scenes.
        if (instance == null)
        {
            instance = this;
        }

        //If the session exists and tries to run NumbersServer, destroy it.
        else
        {
            Destroy(this.gameObject);
            // Returning here stops a duplicate from reaching DontDestroyOnLoad or adding values.
            return;
        }

        // Keeps this object alive across scene loads so the tables stay filled.
        DontDestroyOnLoad(this);
        //*********************************************************************************************************


        valueDoubles.Add(9);
        valueDoubles.Add(9);
        valueDoubles.Add(1);

        // Eleven entries that mirror around the middle value 6, so entry i equals entry 10 - i.
        valueLucky.Add(36);
        valueLucky.Add(16);
        valueLucky.Add(11);
        valueLucky.Add(9);
        valueLucky.Add(7);
        valueLucky.Add(6);
        valueLucky.Add(7);
        valueLucky.Add(9);
        valueLucky.Add(11);
        valueLucky.Add(16);
        valueLucky.Add(36);

        // Sixteen entries that mirror around the center, so entry i equals entry 15 - i.
        valueTrio.Add(200);
        valueTrio.Add(50);
        valueTrio.Add(30);
        valueTrio.Add(20);
        valueTrio.Add(15);
        valueTrio.Add(12);
        valueTrio.Add(9);
        valueTrio.Add(8);
        valueTrio.Add(8);
        valueTrio.Add(9);
        valueTrio.Add(12);
        valueTrio.Add(15);
        valueTrio.Add(20);
        valueTrio.Add(30);
        valueTrio.Add(50);
        valueTrio.Add(200);

        valueUnderOver.Add(2);
        valueUnderOver.Add(5);

    }

}
