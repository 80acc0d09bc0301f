/*
 * Holds two strings, reclamaImg and reclamaURL, and nine integers named level_02 to level_10, with
 * no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class DemoData
{
    public string reclamaImg;
    
    public string reclamaURL;
    
    public int level_02;
    
    public int level_03;
    
    public int level_04;
    
    public int level_05;
    
    public int level_06;
    
    public int level_07;
    
    public int level_08;
    
    public int level_09;
    
    public int level_10;
}
