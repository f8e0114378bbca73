using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the map, the live creatures and the turn queue. moveOrder[0] is the creature that acts
/// next, and both getMoves and move work on it.
/// </summary>
public class Board{

	public readonly Map map;
	public readonly List<Creature> creatures;
	public List<Creature> moveOrder;
    /// <summary>
    /// Marks "no attack target" in a move pair. move(Tuple, Tuple) compares against it with Equals.
    /// </summary>
    public static Tuple<int, int> nullTuple = new Tuple<int, int>(-256, -256);

    public Board(string map, List<Creature> creatures, int width, int height){
		this.map = new Map(map, width, height);
		this.creatures = creatures;
		calculateMoveOrder();
	}

	/// <summary>
	/// Takes moveOrder as given and does not recalculate it, so copy() keeps the turn position in
	/// the middle of a round.
	/// </summary>
	public Board(Map map, List<Creature> creatures, List<Creature> moveOrder){
		this.map = map;
		this.creatures = creatures;
		this.moveOrder = moveOrder;
	}

	/// <summary>
	/// Creatures are copied, but both boards share the same map object.
	/// </summary>
	public Board copy(){
		List<Creature> newCreatures = new List<Creature>();
		List<Creature> newMoveOrder = new List<Creature>();
		foreach(Creature creature in creatures){
			newCreatures.Add(creature.copy());
		}
		// Rebuilds the queue by matching name and side, so each name must be unique within a side.
		// A creature with no match is left out of the queue.
		foreach(Creature creature in moveOrder){
			foreach(Creature creature2 in newCreatures){
				if(creature.name == creature2.name && creature.side == creature2.side){
					newMoveOrder.Add(creature2);
					break;
				}
			}
		}
		
		return new Board(map, newCreatures, newMoveOrder);
	}

	/*This method calculates the move order for creatures
	 *Creatures with higher initiative move before creatures with lower initiative*/
	void calculateMoveOrder(){
		// Starts a new round, so countered and waited are cleared for every creature.
		moveOrder = new List<Creature>();
		foreach(Creature creature in creatures){
			creature.countered = false;
			creature.waited = false;
			bool added = false;
			// A creature goes in before the first one with strictly lower initiative, so ties keep
			// list order. Example: list initiatives 3, 5a, 5b give the queue 5a, 5b, 3.
			for(int i = 0; i < moveOrder.Count; i++){
				if(moveOrder[i].initiative < creature.initiative){
					moveOrder.Insert(i, creature);
					added = true;
					break;
				}
			}
			if(!added){
				moveOrder.Add(creature);
			}
		}
		// Reversing the source list flips which tied creature goes first in the next round.
		creatures.Reverse();//in terms of initative ties, first creture in the array has bigger initiative
	}

	/*Move the creature with biggest initiative to the coordinates (x,y)
	 *if (x,y) == (-2,-2) then the creatue will wait, 
	 *if (x,y) == (movableCreature.x, movableCreature.y) the creature defends*/
	public void move(int x, int y){
		/*if waiting (-2,-2) add moveOrder[0] after the destionation x*/
		if(x == -2 && y == -2){
			// The waiting creature is queued again before the first waited creature with higher
			// initiative, otherwise at the end. It sits in the list twice until RemoveAt(0) drops
			// the front copy.
			bool added = false;
			for(int i = 0; i < moveOrder.Count; i++){
				if(moveOrder[i].waited && moveOrder[i].initiative > moveOrder[0].initiative){
					moveOrder.Insert(i, moveOrder[0]);
					added = true;
					break;
				}
			}
			if(!added){
				moveOrder.Add(moveOrder[0]);
			}
            // Also stops getMoves from offering a second wait this round.
            moveOrder[0].waited = true;
		}else if(x == moveOrder[0].x && y == moveOrder[0].y){
			moveOrder[0].defended = true;
		}else{ //move moveOrder[0] to (x,y)
			moveOrder[0].x = x;
			moveOrder[0].y = y;
		}

		// The acting creature leaves the front. An empty queue starts a new round.
		moveOrder.RemoveAt(0);
		if(moveOrder.Count == 0){
			calculateMoveOrder();
		}
		// A defend bonus lasts until that creature's next turn begins.
		moveOrder[0].defended = false;
	}

    /*Move the creature with biggest initiative to the coordinates (x,y)
     *moveCoords == (-2,-2) the creatue will wait, 
     *moveCoords == (movableCreature.x, movableCreature.y) the creature defends
     *attackcoords != null indicates that the creature is attacking the creature with those coordinates*/
    public void move(Tuple<int, int> moveCoords, Tuple<int, int> attackCoords){
        // Terrain is read at moveCoords for the attacker, because its x and y change only in the
        // move() call at the end.
        if (!attackCoords.Equals(nullTuple)){
            // get the deffender off creature
            Creature deffenderCreature = null;
            foreach(Creature creature in creatures){
                if(creature.x == attackCoords.x && creature.y == attackCoords.y){
                    deffenderCreature = creature;
                    break;
                }
            }

            // Modifiers: +1 for a walking defender on marsh, -1 if a walking attacker ends on
            // pavement, +1 if defended, -1 if it already countered this round.
            int deffenderDefence = deffenderCreature.defence;
            // check if deffender is on a marsh tile and doenst flys, if so then it gets a bonus to its defence
            if (!deffenderCreature.flying && map.tiles[deffenderCreature.y][deffenderCreature.x] == Map.Tile.marsh)
            {
                deffenderDefence += 1;
            }
            // check if attacker is on a pavemnt and doesnt fly, then the deffender gets a penalty to its defence
            if (!moveOrder[0].flying && map.tiles[moveCoords.y][moveCoords.x] == Map.Tile.pavement)
            {
                deffenderDefence -= 1;
            }
            // check if the deffernders defence position, if so then it gets a bonus to its defence
            if (deffenderCreature.defended){
                deffenderDefence += 1;
            }// check if the defferder countered already, if so then it gets a penalty to its defence
            if (deffenderCreature.countered){
                deffenderDefence -= 1;
            }

            //deal damage
            deffenderCreature.dealDamage(moveOrder[0].getDamage(deffenderDefence));
            // check if deffender lost all its units and thus is now not a creature
            if (deffenderCreature.count <= 0){
                // A defender reduced to zero units is removed at once and cannot counter.
                creatures.Remove(deffenderCreature);
                moveOrder.Remove(deffenderCreature);
            }else if (!deffenderCreature.countered && !moveOrder[0].ranged && !deffenderCreature.ranged){// if the deffender hasnt countered, and both creatures are melee
                // start actacking back
                int attackerDefence = moveOrder[0].defence;
                // check if attacker is on marsh tile, then it gets a bonus to its defence
                if (map.tiles[moveCoords.y][moveCoords.x] == Map.Tile.marsh)
                {
                    attackerDefence += 1;
                }
                // check if deffender doesnt fly and is on a pavment, then the attacker gets a penalty to its defence
                if (!deffenderCreature.flying && map.tiles[deffenderCreature.y][deffenderCreature.x] == Map.Tile.pavement)
                {
                    attackerDefence -= 1;
                }
                //deal damage back
                moveOrder[0].dealDamage(deffenderCreature.getDamage(attackerDefence));
                deffenderCreature.countered = true;
                // check if attacker lost all its units and thus is now not a creature
                if (moveOrder[0].count <= 0)
                {
                    // A dead attacker stays in moveOrder here, and the move() call below removes
                    // it from the front.
                    creatures.Remove(moveOrder[0]);
                }
            }
        }
        // An attack made without moving passes the creature's own position, so move() also marks
        // it as defending.
        move(moveCoords.x, moveCoords.y);
    }

    /*Returns all moves that the creature with the biggest initiative can make,
	 *each as a pair of destination coordinates and attacked coordinates (nullTuple if not attacking)*/
    public List<Tuple<Tuple<int, int>, Tuple<int, int>>> getMoves(){
		// queue.costs keeps the cheapest cost found for each tile, and its keys become the
		// reachable destinations.
		PriorityQueue queue = new PriorityQueue(moveOrder[0].x, moveOrder[0].y);//queue that chooses the node with lowest cost (or if cost equal with the shortest path)
        List<Tuple<int, int>> attacks = new List<Tuple<int, int>>();
		List<Tuple<int, int>> counters = new List<Tuple<int, int>>();
		while(!queue.isEmpty()){	
			Tuple<int, int> prev = queue.poll();
			List<Tuple<int, int>> neighbours = map.neighbours(prev.x, prev.y);
			/*check if any of neighbour tiles are ocupied, if so check if attacking, if so add to attacking.
			*if creature doesnt flys then continue
			*/
			foreach(Tuple<int, int> neighbour in neighbours){
				// Walking creatures never enter occupied tiles. A flyer may pass over them, but
				// they go into counters so it cannot stop there. Adjacent enemies are recorded in
				// attacks.
				bool complete = false;
				foreach(Creature creature in creatures){
					if (creature == moveOrder[0]) continue;
					if (creature.x == neighbour.x && creature.y == neighbour.y){
						if(creature.side != moveOrder[0].side){
							attacks.Add(neighbour);
						}
						complete = true;
						break;
					}
				}
				if (complete){
					if (moveOrder[0].flying) {
						counters.Add(neighbour);
					}else {
						continue;
					}
				}

				// Walking costs are marsh 2, pavement 0.5 and others 1, and water and rock are
				// impassable. Flyers pay 1 everywhere but cannot end on water or rock. Example:
				// speed 3 allows six pavement steps, or marsh then grass.
				Map.Tile tile = map.tiles[neighbour.y][neighbour.x];
				float cost = 1;
				if(!moveOrder[0].flying){
					if(tile == Map.Tile.water || tile == Map.Tile.rock){
						continue;
					}else if(tile == Map.Tile.marsh){
						cost = 2f;
					}else if(tile == Map.Tile.pavement){
						cost = 0.5f;
					}
				}else if(tile == Map.Tile.water || tile == Map.Tile.rock){
                    counters.Add(neighbour);
                }
				// costs must still hold the tile just polled.
				float prevCost = queue.costs[prev];
				if(cost + prevCost > moveOrder[0].speed){//to far
					continue;
				}else if(!queue.costs.ContainsKey(neighbour)){
					queue.Add(neighbour, cost + prevCost);
				}else if(queue.costs[neighbour] > cost + prevCost){
					queue.Change(neighbour, cost + prevCost);
				}
			}
		}

        List<Tuple<Tuple<int, int>, Tuple<int, int>>> result = new List<Tuple<Tuple<int, int>, Tuple<int, int>>>();
		//add all ranged attacks on enemies in line of sight
		if(moveOrder[0].ranged){
			foreach(Creature creature in creatures){
				if (creature.side != moveOrder[0].side && inLineOfSight(moveOrder[0].x, moveOrder[0].y, creature.x, creature.y)){
					result.Add(new Tuple<Tuple<int, int>, Tuple<int, int>>(new Tuple<int, int>(moveOrder[0].x, moveOrder[0].y), new Tuple<int, int>(creature.x, creature.y)));
				}
			}
		}

		foreach(Tuple<int, int> node in queue.costs.Keys){
			// Tiles in attacks or counters are never offered as destinations.
			if(!(attacks.Contains(node) || counters.Contains(node))){
				result.Add(new Tuple<Tuple<int, int>, Tuple<int, int>>(node, nullTuple));

				//add all melee attacks
				if(!moveOrder[0].ranged){
					List<Tuple<int, int>> nodeNeighbours = map.neighbours(node.x, node.y);
					foreach(Creature creature in creatures){
						Tuple<int, int> creatureCoords = new Tuple<int, int>(creature.x, creature.y);
						if(creature.side != moveOrder[0].side && nodeNeighbours.Contains(creatureCoords)){
							result.Add(new Tuple<Tuple<int, int>, Tuple<int, int>>(node, creatureCoords));
						}
					}
				} 
			}
		}
		//add the wait action only if creature hasnt waited this turn
		if(!moveOrder[0].waited){
			// (-2, -2) is the wait code that move(int, int) checks for.
			result.Add(new Tuple<Tuple<int, int>, Tuple<int, int>>(new Tuple<int, int>(-2, -2), nullTuple));
		}
		return result;
    }

    /*Return the tile at (x, y)*/
    public Map.Tile getTile(int x, int y){
        return map.tiles[y][x];
    }

	/*Returns false if a rock tile lies between (x1, y1) and (x2, y2)*/
    public bool inLineOfSight(int x1, int y1, int x2, int y2){
		//add offset
		x1 += Map.axialOffset(y1);
		x2 += Map.axialOffset(y2);
		int distance = Map.distance(x1, y1, x2, y2);
		if(distance <= 0){
			return true;
		}
		int z1 = -x1 - y1;
		int z2 = -x2 - y2;
		// Samples distance+1 evenly spaced points, ends included, and rounds each one to a hex. A
		// rock anywhere on the line blocks, including under either creature.
		for(int i = 0; i <= distance; i++){
			float x = x1 + (x2 - x1) * 1.0f / distance * i;
			float y = y1 + (y2 - y1) * 1.0f / distance * i;
			float z = z1 + (z2 - z1) * 1.0f / distance * i;

			Tuple<int, int> node = Map.roundToOffset(x, y, z);
			// A sample outside the map ends the check as visible.
			if(node.y >= map.tiles.Count || node.y < 0 || node.x >= map.tiles[0].Count || node.x < 0){
				return true;
			}
			if(map.tiles[node.y][node.x] == Map.Tile.rock){
				return false;
			}
		}
		return true;
    }
}
