using UnityEngine;

/// <summary>
/// Health is stored in hundredths so that percentage damage stays an integer.
/// </summary>
public class Creature{
    public readonly int attack;
    public readonly int defence;
    public readonly int health;
    public readonly int speed;
    public readonly int initiative;
    public readonly int damage;
    public readonly string name;

    public readonly bool ranged;
    public readonly bool flying;
    public readonly bool side; //true == player 1; false = player 2

    public int count;
    public int overflowDamage;//overflow damage is the damage that overshoots the single creatures health, example: atack deals 6 damage 2 the creature, count 5 and health 3. overflow damage would be 1/3 since 6-3-3 3s was counted for 2 creatures
    public int x;
    public int y;
    public bool defended;
    public bool countered;
    public bool waited;

    public Creature(int attack, int defence, int health, int speed, int initiative, int damage, bool ranged, bool flying, bool side, int count, int x, int y, string name){
        this.attack = attack;
        this.defence = defence;
        // Health is scaled by 100 only here. The full constructor takes health already scaled, so
        // copy() must use that one.
        this.health = health * 100;
        this.speed = speed;
        this.initiative = initiative;
        this.damage = damage;
        this.ranged = ranged;
        this.flying = flying;
        this.side = side;

        this.count = count;
        this.x = x;
        this.y = y;
        this.name = name;
    }
    public Creature(int attack, int defence, int health, int speed, int initiative, int damage, bool ranged, bool flying, bool side, int count, int x, int y,string name, int overflowDamage, bool defended, bool waited, bool countered)
    {
        this.attack = attack;
        this.defence = defence;
        this.health = health;
        this.speed = speed;
        this.initiative = initiative;
        this.damage = damage;
        this.ranged = ranged;
        this.flying = flying;
        this.side = side;

        this.count = count;
        this.x = x;
        this.y = y;
        this.name = name;
        this.overflowDamage = overflowDamage;
        this.waited = waited;
        this.defended = defended;
        this.countered = countered;
    }

    public Creature copy()
    {
        return new Creature(attack, defence, health, speed, initiative, damage, ranged, flying, side, count, x, y, name, overflowDamage, defended, waited, countered);
    }
    //calculates damage dealt
    public int getDamage(int opponentDefence){
        // Example: attack 10 against defence 16 gives 70 percent, so 10 units of damage 8 deal
        // 5600, which is 56 health.
        int percentage = 100 + 5 * (attack - opponentDefence);
        return count * damage * percentage;
    }
    //deal the amount of damage, if needed kill units until overflowage is lesss than health
    public void dealDamage(int damage){
        // Example with stored health 10800: 5600 kills no unit and leaves overflow 5600. A further
        // 5600 makes 11200, killing one unit with overflow 400.
        damage = overflowDamage + damage;
        count -= damage / health;
        overflowDamage = damage % health;
    }

    public void move(int x, int y){
        this.x = x;
        this.y = y;
    }
}
