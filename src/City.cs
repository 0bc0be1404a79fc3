/*
 * A city's id and name, and its roads keyed by neighbour id.
 */
using System.Collections.Generic;

public class City
{
    public string id;
    public string name;
    public Dictionary<string, Road> adjs;   // key:相邻城市的id  value:通往它的路
}

public class Road
{
    public int price;   // 票价
}
