/*
 * Holds a hero's server and info records plus level, exp and maxexp.
 */
using UnityEngine;

public class hero_info  
{
    public hero.heroinfo server;
    public veldarex.HERO info;
    public int level;
    public int exp;
    public int maxexp;
}
