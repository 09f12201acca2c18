/*
 * Keeps reusable clones of projectile, heal and boss prefabs so they can be handed out again
 * instead of being created for every use. Awake publishes the component through a static field.
 * Start then fills a list for each of the twenty M_ and E_ prefabs and for Boss_1, Boss_5 and
 * Boss_6 with pooledAmount inactive clones, so the getters only work once Start has run. Each
 * GetPooled_ method scans its list in a circle from a stored cursor and returns the first object
 * not active in the hierarchy. If all are active, it returns null when lockPoolSize is set, or
 * else appends and returns a fresh clone.
 */
using System.Collections.Generic;
using UnityEngine;

//BULLETS POOL MANAGER SCRIPT
public class BulletsPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to whichever BulletsPool instance woke last, so other scripts can reach the
    /// pool without a scene lookup; it stays unset until some instance has run Awake.
    /// </summary>
    public static BulletsPool bulletsPoolInstance; //script instance

    //prefabs references from inspector
    public GameObject M_Melee_One;
    public GameObject M_Melee_Double;
    public GameObject M_Ranged_Rock;
    public GameObject M_Ranged_Mud;
    public GameObject M_Ranged_Ice;
    public GameObject M_Ranged_Fire;
    public GameObject M_Ranged_Poison;
    public GameObject M_Ranged_Bleed;
    public GameObject M_Heal_One;
    public GameObject M_Heal_Zone;
    
    /// <summary>
    /// Prefab templates assigned in the inspector, like the M_ group above; each one is cloned into
    /// its own list, and a template left unassigned makes Instantiate fail when Start or its getter
    /// clones it.
    /// </summary>
    public GameObject E_Melee_One;
    public GameObject E_Melee_Double;
    public GameObject E_Ranged_Rock;
    public GameObject E_Ranged_Mud;
    public GameObject E_Ranged_Ice;
    public GameObject E_Ranged_Fire;
    public GameObject E_Ranged_Poison;
    public GameObject E_Ranged_Bleed;
    public GameObject E_Heal_One;
    public GameObject E_Heal_Zone;

    /// <summary>
    /// Boss templates; Start and the getters below clone only Boss_1, Boss_5 and Boss_6.
    /// </summary>
    public GameObject Boss_1;
    
    public GameObject Boss_2;
    public GameObject Boss_3;
    public GameObject Boss_4;
    public GameObject Boss_5;
    public GameObject Boss_6;
    public GameObject Boss_7;

    /// <summary>
    /// Number of clones each filled list gets in Start; with 0 the lists start empty and every
    /// first request goes straight to the growth path of its getter.
    /// </summary>
    public int pooledAmount = 10; //by default pool will initiate empty objects of this size
    /// <summary>
    /// When true, a getter whose list is fully active returns null rather than instantiating
    /// another clone, so the list never grows past what Start created.
    /// </summary>
    public bool lockPoolSize; //pool size can be increased by default
    
    //pool
    private List<GameObject> Pooled_M_Melee_One;
    private List<GameObject> Pooled_M_Melee_Double;
    private List<GameObject> Pooled_M_Ranged_Rock;
    private List<GameObject> Pooled_M_Ranged_Mud;
    private List<GameObject> Pooled_M_Ranged_Ice;
    private List<GameObject> Pooled_M_Ranged_Fire;
    private List<GameObject> Pooled_M_Ranged_Poison;
    private List<GameObject> Pooled_M_Ranged_Bleed;
    private List<GameObject> Pooled_M_Heal_One;
    private List<GameObject> Pooled_M_Heal_Zone;
    
    /// <summary>
    /// One list per prefab, like the M_ lists above; an object's active state is the only thing
    /// that marks it as taken, and a list only grows, since no code here removes or destroys
    /// entries.
    /// </summary>
    private List<GameObject> Pooled_E_Melee_One;
    private List<GameObject> Pooled_E_Melee_Double;
    private List<GameObject> Pooled_E_Ranged_Rock;
    private List<GameObject> Pooled_E_Ranged_Mud;
    private List<GameObject> Pooled_E_Ranged_Ice;
    private List<GameObject> Pooled_E_Ranged_Fire;
    private List<GameObject> Pooled_E_Ranged_Poison;
    private List<GameObject> Pooled_E_Ranged_Bleed;
    private List<GameObject> Pooled_E_Heal_One;
    private List<GameObject> Pooled_E_Heal_Zone;
    
    /// <summary>
    /// Public, unlike the M_ and E_ lists, so other scripts can reach these boss lists directly;
    /// they stay null until assigned.
    /// </summary>
    public List<GameObject>  Pooled_Boss_1;
    public List<GameObject>  Pooled_Boss_2;
    public List<GameObject>  Pooled_Boss_3;
    public List<GameObject>  Pooled_Boss_4;
    public List<GameObject>  Pooled_Boss_5;
    public List<GameObject>  Pooled_Boss_6;
    public List<GameObject>  Pooled_Boss_7;
    
    /// <summary>
    /// Circular cursors, one per list, naming where the next search starts; a getter sets its
    /// cursor to the slot after the one it hands out, so free slots are handed out in turn and a
    /// just-used slot is checked last.
    /// </summary>
    public int M_Melee_One_Index = 0;
    public int M_Melee_Double_Index = 0;
    public int M_Ranged_Rock_Index = 0;
    public int M_Ranged_Mud_Index = 0;
    public int M_Ranged_Ice_Index = 0;
    public int M_Ranged_Fire_Index = 0;
    public int M_Ranged_Poison_Index = 0;
    public int M_Ranged_Bleed_Index = 0;
    public int M_Heal_One_Index = 0;
    public int M_Heal_Zone_Index = 0;
    
    public int E_Melee_One_Index = 0;
    public int E_Melee_Double_Index = 0;
    public int E_Ranged_Rock_Index = 0;
    public int E_Ranged_Mud_Index = 0;
    public int E_Ranged_Ice_Index = 0;
    public int E_Ranged_Fire_Index = 0;
    public int E_Ranged_Poison_Index = 0;
    public int E_Ranged_Bleed_Index = 0;
    public int E_Heal_One_Index = 0;
    public int E_Heal_Zone_Index = 0;
    
    /// <summary>
    /// Boss cursors with the same round-robin role; they stay in the range 0 to Count-1 of their
    /// list because they are only ever assigned through a modulo by that Count.
    /// </summary>
    public int Boss_1_Index = 0;
    public int Boss_2_Index = 0;
    public int Boss_3_Index = 0;
    public int Boss_4_Index = 0;
    public int Boss_5_Index = 0;
    public int Boss_6_Index = 0;
    public int Boss_7_Index = 0;

    
    //Init
    private void Awake()
    {
        // Done in Awake rather than Start so the static reference exists before any other
        // component's Start runs and asks for the instance.
        bulletsPoolInstance = this;
    }
    //create prefabs and set in array list
    public void Start()
    {
        // Each block builds a new list and fills it with pooledAmount clones; running Start again
        // would replace the lists and drop references to the earlier clones, which stay in the
        // scene.
        Pooled_M_Melee_One = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            // Clones are made once up front so that later requests only toggle active state.
            GameObject go = Instantiate(M_Melee_One);
            // Deactivating is what marks the clone as free: the getters skip any entry that is
            // active in the hierarchy, so a clone left active here would never be handed out.
            go.SetActive(false);
            Pooled_M_Melee_One.Add(go);
        } 
        Pooled_M_Melee_Double = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Melee_Double);
            go.SetActive(false);
            Pooled_M_Melee_Double.Add(go);
        } 
        Pooled_M_Ranged_Rock = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Ranged_Rock);
            go.SetActive(false);
            Pooled_M_Ranged_Rock.Add(go);
        } 
        Pooled_M_Ranged_Mud = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Ranged_Mud);
            go.SetActive(false);
            Pooled_M_Ranged_Mud.Add(go);
        }  
        Pooled_M_Ranged_Ice = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Ranged_Ice);
            go.SetActive(false);
            Pooled_M_Ranged_Ice.Add(go);
        }  
        Pooled_M_Ranged_Fire = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Ranged_Fire);
            go.SetActive(false);
            Pooled_M_Ranged_Fire.Add(go);
        }
        Pooled_M_Ranged_Poison = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Ranged_Poison);
            go.SetActive(false);
            Pooled_M_Ranged_Poison.Add(go);
        }
        Pooled_M_Ranged_Bleed = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Ranged_Bleed);
            go.SetActive(false);
            Pooled_M_Ranged_Bleed.Add(go);
        } 
        Pooled_M_Heal_One = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Heal_One);
            go.SetActive(false);
            Pooled_M_Heal_One.Add(go);
        } 
        Pooled_M_Heal_Zone = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(M_Heal_Zone);
            go.SetActive(false);
            Pooled_M_Heal_Zone.Add(go);
        }


        // Enemy-side pools, built exactly like the player-side ones above and with the same
        // pooledAmount.
        Pooled_E_Melee_One = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Melee_One);
            go.SetActive(false);
            Pooled_E_Melee_One.Add(go);
        } 
        Pooled_E_Melee_Double = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Melee_Double);
            go.SetActive(false);
            Pooled_E_Melee_Double.Add(go);
        } 
        Pooled_E_Ranged_Rock = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Ranged_Rock);
            go.SetActive(false);
            Pooled_E_Ranged_Rock.Add(go);
        } 
        Pooled_E_Ranged_Mud = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Ranged_Mud);
            go.SetActive(false);
            Pooled_E_Ranged_Mud.Add(go);
        }  
        Pooled_E_Ranged_Ice = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Ranged_Ice);
            go.SetActive(false);
            Pooled_E_Ranged_Ice.Add(go);
        }  
        Pooled_E_Ranged_Fire = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Ranged_Fire);
            go.SetActive(false);
            Pooled_E_Ranged_Fire.Add(go);
        }
        Pooled_E_Ranged_Poison = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Ranged_Poison);
            go.SetActive(false);
            Pooled_E_Ranged_Poison.Add(go);
        }
        Pooled_E_Ranged_Bleed = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Ranged_Bleed);
            go.SetActive(false);
            Pooled_E_Ranged_Bleed.Add(go);
        } 
        Pooled_E_Heal_One = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Heal_One);
            go.SetActive(false);
            Pooled_E_Heal_One.Add(go);
        } 
        Pooled_E_Heal_Zone = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(E_Heal_Zone);
            go.SetActive(false);
            Pooled_E_Heal_Zone.Add(go);
        }
        
        //BOSS
        Pooled_Boss_1 = new List<GameObject>();
        // Only Boss_1, Boss_5 and Boss_6 get lists here, and only these three have getters below.
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(Boss_1);
            go.SetActive(false);
            Pooled_Boss_1.Add(go);
        }
        // Same fill pattern for Boss_5; its getter reads Pooled_Boss_5, so this list must exist
        // before that getter is called.
        Pooled_Boss_5 = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(Boss_5);
            go.SetActive(false);
            Pooled_Boss_5.Add(go);
        }

        // Last list filled; once Start returns, every getter in this class has a non-null list to
        // scan.
        Pooled_Boss_6 = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(Boss_6);
            go.SetActive(false);
            Pooled_Boss_6.Add(go);
        }
            
    }
    
    // Boss Getters
    
    public GameObject GetPooled_Boss_1()
    {
        // At most Count slots are checked, so each entry is looked at once per call; with an empty
        // list the loop body never runs and the modulo by zero is never reached.
        for (var i = 0; i < Pooled_Boss_1.Count; i++)
        {
            // Wraps the scan around the list, e.g. with Count 10 and cursor 8 the order is 8, 9,
            // 0, 1 and so on up to 7.
            var calcIndex = (Boss_1_Index + i) % Pooled_Boss_1.Count;
            if (Pooled_Boss_1[calcIndex].activeInHierarchy
            )
            {
                // An active object is taken, so the search moves on to the next slot in circular
                // order.
                continue;
            }
            // Continuing the example: if slots 8 and 9 are active and slot 0 is free, slot 0 is
            // returned and the cursor becomes 1.
            Boss_1_Index = (calcIndex + 1) % Pooled_Boss_1.Count;
            return Pooled_Boss_1[calcIndex];

        }
        // Reached only when every slot is active or the list is empty.
        if (lockPoolSize) return null;
        // The new clone is appended without being deactivated and without moving the cursor; the
        // cursor stays valid because the list only grows.
        var go = Instantiate(Boss_1);
        Pooled_Boss_1.Add(go);
        return go;
    }
    
    public GameObject GetPooled_Boss_5()
    {
        // Same circular search as GetPooled_Boss_1, using the Boss_5 list and cursor.
        for (var i = 0; i < Pooled_Boss_5.Count; i++)
        {
            var calcIndex = (Boss_5_Index + i) % Pooled_Boss_5.Count;
            if (Pooled_Boss_5[calcIndex].activeInHierarchy
            )
            {
                continue;
            }

            // The cursor is updated before returning, so the next call starts after the slot just
            // handed out.
            Boss_5_Index = (calcIndex + 1) % Pooled_Boss_5.Count;
            return Pooled_Boss_5[calcIndex];

        }
        // With lockPoolSize set, a caller must handle a null result when all Boss_5 clones are
        // active.
        if (lockPoolSize) return null;
        var go = Instantiate(Boss_5);
        Pooled_Boss_5.Add(go);
        return go;
    }
    
    public GameObject GetPooled_Boss_6()
    {
        // Same search over the Boss_6 list; with Count 3, cursor 2 and slot 2 active, slot 0 is
        // tried next.
        for (var i = 0; i < Pooled_Boss_6.Count; i++)
        {
            var calcIndex = (Boss_6_Index + i) % Pooled_Boss_6.Count;
            if (Pooled_Boss_6[calcIndex].activeInHierarchy
            )
            {
                continue;
            }
            Boss_6_Index = (calcIndex + 1) % Pooled_Boss_6.Count;
            return Pooled_Boss_6[calcIndex];

        }
        // Growth path for Boss_6: adds one clone per call, so repeated requests while all are
        // active grow the list by one each time.
        if (lockPoolSize) return null;
        var go = Instantiate(Boss_6);
        Pooled_Boss_6.Add(go);
        return go;
    }

    
    // Player Melee Getters

    public GameObject GetPooled_M_Melee_One()
    {
        // Player single-melee getter; identical logic to the boss getters, only the list, cursor
        // and template differ.
        for (var i = 0; i < Pooled_M_Melee_One.Count; i++)
        {
            var calcIndex = (M_Melee_One_Index + i) % Pooled_M_Melee_One.Count;
            if (Pooled_M_Melee_One[calcIndex].activeInHierarchy
            )
            {
                continue;
            }

            // With Count 10 and a free slot 9, the cursor wraps to (9 + 1) % 10 = 0.
            M_Melee_One_Index = (calcIndex + 1) % Pooled_M_Melee_One.Count;
            return Pooled_M_Melee_One[calcIndex];

        }
        // Growth is decided per list: locking applies to every list at once, since lockPoolSize is
        // a single shared flag.
        if (lockPoolSize) return null;
        var go = Instantiate(M_Melee_One);
        Pooled_M_Melee_One.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Melee_Double()
    {
        // Free means not active in the hierarchy, so code that uses a returned object must
        // deactivate it again to put it back into rotation.
        for (int i = 0; i < Pooled_M_Melee_Double.Count; i++)
        {
            int calcIndex = (this.M_Melee_Double_Index + i) % Pooled_M_Melee_Double.Count;
            if (Pooled_M_Melee_Double[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Melee_Double_Index = (calcIndex + 1) % Pooled_M_Melee_Double.Count;
            return Pooled_M_Melee_Double[calcIndex];
            
        }
        // Both outcomes of a full list are possible here: null when locked, otherwise one new
        // clone.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Melee_Double);
        Pooled_M_Melee_Double.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Ranged_Rock()
    {
        // Rock projectile search; the loop bound is read from Count on every pass, and the list
        // cannot change during the loop.
        for (int i = 0; i < Pooled_M_Ranged_Rock.Count; i++)
        {
            int calcIndex = (this.M_Ranged_Rock_Index + i) % Pooled_M_Ranged_Rock.Count;
            if (Pooled_M_Ranged_Rock[calcIndex].activeInHierarchy)
            {
                continue;
            }
            // Remembering the slot after the hit spreads reuse across the list instead of always
            // taking the lowest free index.
            M_Ranged_Rock_Index = (calcIndex + 1) % Pooled_M_Ranged_Rock.Count;
            return Pooled_M_Ranged_Rock[calcIndex];
            
        }
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Ranged_Rock);
        Pooled_M_Ranged_Rock.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Ranged_Mud()
    {
        // Mud projectile search, same circular scan from M_Ranged_Mud_Index.
        for (int i = 0; i < Pooled_M_Ranged_Mud.Count; i++)
        {
            int calcIndex = (this.M_Ranged_Mud_Index + i) % Pooled_M_Ranged_Mud.Count;
            if (Pooled_M_Ranged_Mud[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Ranged_Mud_Index = (calcIndex + 1) % Pooled_M_Ranged_Mud.Count;
            return Pooled_M_Ranged_Mud[calcIndex];
            
        }
        // The appended clone gets index Count-1 and is reached by later scans like the rest.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Ranged_Mud);
        Pooled_M_Ranged_Mud.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Ranged_Ice()
    {
        // Ice projectile search; with Count 10, cursor 4 and slots 4 to 6 active, slot 7 is
        // returned and the cursor becomes 8.
        for (int i = 0; i < Pooled_M_Ranged_Ice.Count; i++)
        {
            int calcIndex = (this.M_Ranged_Ice_Index + i) % Pooled_M_Ranged_Ice.Count;
            if (Pooled_M_Ranged_Ice[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Ranged_Ice_Index = (calcIndex + 1) % Pooled_M_Ranged_Ice.Count;
            return Pooled_M_Ranged_Ice[calcIndex];
            
        }
        // Locked pools cap simultaneous ice projectiles at the size reached so far.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Ranged_Ice);
        Pooled_M_Ranged_Ice.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Ranged_Fire()
    {
        // Fire projectile search from M_Ranged_Fire_Index.
        for (int i = 0; i < Pooled_M_Ranged_Fire.Count; i++)
        {
            int calcIndex = (this.M_Ranged_Fire_Index + i) % Pooled_M_Ranged_Fire.Count;
            if (Pooled_M_Ranged_Fire[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Ranged_Fire_Index = (calcIndex + 1) % Pooled_M_Ranged_Fire.Count;
            return Pooled_M_Ranged_Fire[calcIndex];
            
        }
        // Fresh clones created here are returned in whatever active state the template has, unlike
        // the deactivated ones from Start.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Ranged_Fire);
        Pooled_M_Ranged_Fire.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Ranged_Poison()
    {
        // Poison projectile search, same cursor rules.
        for (int i = 0; i < Pooled_M_Ranged_Poison.Count; i++)
        {
            int calcIndex = (this.M_Ranged_Poison_Index + i) % Pooled_M_Ranged_Poison.Count;
            if (Pooled_M_Ranged_Poison[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Ranged_Poison_Index = (calcIndex + 1) % Pooled_M_Ranged_Poison.Count;
            return Pooled_M_Ranged_Poison[calcIndex];
            
        }
        // Returning null here means every poison clone is currently active and growth is locked.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Ranged_Poison);
        Pooled_M_Ranged_Poison.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Ranged_Bleed()
    {
        // Bleed projectile search, same cursor rules.
        for (int i = 0; i < Pooled_M_Ranged_Bleed.Count; i++)
        {
            int calcIndex = (this.M_Ranged_Bleed_Index + i) % Pooled_M_Ranged_Bleed.Count;
            if (Pooled_M_Ranged_Bleed[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Ranged_Bleed_Index = (calcIndex + 1) % Pooled_M_Ranged_Bleed.Count;
            return Pooled_M_Ranged_Bleed[calcIndex];
            
        }
        // Unlocked pools grow one clone at a time as demand exceeds the number of inactive
        // entries.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Ranged_Bleed);
        Pooled_M_Ranged_Bleed.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Heal_One()
    {
        // Single-target heal search; its cursor is independent of the other lists, so heavy use of
        // one type does not shift another's order.
        for (int i = 0; i < Pooled_M_Heal_One.Count; i++)
        {
            int calcIndex = (this.M_Heal_One_Index + i) % Pooled_M_Heal_One.Count;
            if (Pooled_M_Heal_One[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Heal_One_Index = (calcIndex + 1) % Pooled_M_Heal_One.Count;
            return Pooled_M_Heal_One[calcIndex];
            
        }
        // Locked heal pool: the caller receives null once all heal clones are active.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Heal_One);
        Pooled_M_Heal_One.Add(go);
        return go;
    }
    
    public GameObject GetPooled_M_Heal_Zone()
    {
        // Heal-zone search over the M_Heal_Zone list.
        for (int i = 0; i < Pooled_M_Heal_Zone.Count; i++)
        {
            int calcIndex = (this.M_Heal_Zone_Index + i) % Pooled_M_Heal_Zone.Count;
            if (Pooled_M_Heal_Zone[calcIndex].activeInHierarchy)
            {
                continue;
            }
            M_Heal_Zone_Index = (calcIndex + 1) % Pooled_M_Heal_Zone.Count;
            return Pooled_M_Heal_Zone[calcIndex];
            
        }
        // Growth path for heal zones, same behaviour as the other getters.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(M_Heal_Zone);
        Pooled_M_Heal_Zone.Add(go);
        return go;
    }


    
    // Enemy Getters

    public GameObject GetPooled_E_Melee_One()
    {
        // Enemy getters mirror the player ones but draw from their own lists and cursors, so
        // player and enemy objects never share clones.
        for (var i = 0; i < Pooled_E_Melee_One.Count; i++)
        {
            var calcIndex = (E_Melee_One_Index + i) % Pooled_E_Melee_One.Count;
            if (Pooled_E_Melee_One[calcIndex].activeInHierarchy
            )
            {
                continue;
            }
            // Cursor moves past the slot handed out, e.g. slot 3 of 10 leaves the cursor at 4.
            E_Melee_One_Index = (calcIndex + 1) % Pooled_E_Melee_One.Count;
            return Pooled_E_Melee_One[calcIndex];

        }
        // Full enemy melee pool: null when locked, otherwise one new clone.
        if (lockPoolSize) return null;
        var go = Instantiate(E_Melee_One);
        Pooled_E_Melee_One.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Melee_Double()
    {
        // Enemy double-melee search over its own list.
        for (var i = 0; i < Pooled_E_Melee_Double.Count; i++)
        {
            var calcIndex = (E_Melee_Double_Index + i) % Pooled_E_Melee_Double.Count;
            if (Pooled_E_Melee_Double[calcIndex].activeInHierarchy
            )
            {
                continue;
            }

            // After the last slot of a 10-entry list is used, the cursor returns to 0.
            E_Melee_Double_Index = (calcIndex + 1) % Pooled_E_Melee_Double.Count;
            return Pooled_E_Melee_Double[calcIndex];

        }
        // Same locking rule; lockPoolSize is the one flag shared by all pools.
        if (lockPoolSize) return null;
        var go = Instantiate(E_Melee_Double);
        Pooled_E_Melee_Double.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Ranged_Rock()
    {
        // Enemy rock projectile search.
        for (int i = 0; i < Pooled_E_Ranged_Rock.Count; i++)
        {
            int calcIndex = (this.E_Ranged_Rock_Index + i) % Pooled_E_Ranged_Rock.Count;
            if (Pooled_E_Ranged_Rock[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Ranged_Rock_Index = (calcIndex + 1) % Pooled_E_Ranged_Rock.Count;
            return Pooled_E_Ranged_Rock[calcIndex];
            
        }
        // Growth path for enemy rocks.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Ranged_Rock);
        Pooled_E_Ranged_Rock.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Ranged_Mud()
    {
        // Enemy mud projectile search.
        for (int i = 0; i < Pooled_E_Ranged_Mud.Count; i++)
        {
            int calcIndex = (this.E_Ranged_Mud_Index + i) % Pooled_E_Ranged_Mud.Count;
            if (Pooled_E_Ranged_Mud[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Ranged_Mud_Index = (calcIndex + 1) % Pooled_E_Ranged_Mud.Count;
            return Pooled_E_Ranged_Mud[calcIndex];
            
        }
        // Locked pools return null here instead of adding to the list.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Ranged_Mud);
        Pooled_E_Ranged_Mud.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Ranged_Ice()
    {
        // Enemy ice projectile search.
        for (int i = 0; i < Pooled_E_Ranged_Ice.Count; i++)
        {
            int calcIndex = (this.E_Ranged_Ice_Index + i) % Pooled_E_Ranged_Ice.Count;
            if (Pooled_E_Ranged_Ice[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Ranged_Ice_Index = (calcIndex + 1) % Pooled_E_Ranged_Ice.Count;
            return Pooled_E_Ranged_Ice[calcIndex];
            
        }
        // Growth path for enemy ice.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Ranged_Ice);
        Pooled_E_Ranged_Ice.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Ranged_Fire()
    {
        // Enemy fire projectile search.
        for (int i = 0; i < Pooled_E_Ranged_Fire.Count; i++)
        {
            int calcIndex = (this.E_Ranged_Fire_Index + i) % Pooled_E_Ranged_Fire.Count;
            if (Pooled_E_Ranged_Fire[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Ranged_Fire_Index = (calcIndex + 1) % Pooled_E_Ranged_Fire.Count;
            return Pooled_E_Ranged_Fire[calcIndex];
            
        }
        // Growth path for enemy fire; appended clones are not deactivated.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Ranged_Fire);
        Pooled_E_Ranged_Fire.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Ranged_Poison()
    {
        // Enemy poison projectile search.
        for (int i = 0; i < Pooled_E_Ranged_Poison.Count; i++)
        {
            int calcIndex = (this.E_Ranged_Poison_Index + i) % Pooled_E_Ranged_Poison.Count;
            if (Pooled_E_Ranged_Poison[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Ranged_Poison_Index = (calcIndex + 1) % Pooled_E_Ranged_Poison.Count;
            return Pooled_E_Ranged_Poison[calcIndex];
            
        }
        // Growth path for enemy poison.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Ranged_Poison);
        Pooled_E_Ranged_Poison.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Ranged_Bleed()
    {
        // Enemy bleed projectile search.
        for (int i = 0; i < Pooled_E_Ranged_Bleed.Count; i++)
        {
            int calcIndex = (this.E_Ranged_Bleed_Index + i) % Pooled_E_Ranged_Bleed.Count;
            if (Pooled_E_Ranged_Bleed[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Ranged_Bleed_Index = (calcIndex + 1) % Pooled_E_Ranged_Bleed.Count;
            return Pooled_E_Ranged_Bleed[calcIndex];
            
        }
        // Growth path for enemy bleed.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Ranged_Bleed);
        Pooled_E_Ranged_Bleed.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Heal_One()
    {
        // Enemy single-target heal search.
        for (int i = 0; i < Pooled_E_Heal_One.Count; i++)
        {
            int calcIndex = (this.E_Heal_One_Index + i) % Pooled_E_Heal_One.Count;
            if (Pooled_E_Heal_One[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Heal_One_Index = (calcIndex + 1) % Pooled_E_Heal_One.Count;
            return Pooled_E_Heal_One[calcIndex];
            
        }
        // Growth path for enemy heals.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Heal_One);
        Pooled_E_Heal_One.Add(go);
        return go;
    }
    
    public GameObject GetPooled_E_Heal_Zone()
    {
        // Enemy heal-zone search, last of the getters; like the others, it needs Start to have
        // created its list first.
        for (int i = 0; i < Pooled_E_Heal_Zone.Count; i++)
        {
            int calcIndex = (this.E_Heal_Zone_Index + i) % Pooled_E_Heal_Zone.Count;
            if (Pooled_E_Heal_Zone[calcIndex].activeInHierarchy)
            {
                continue;
            }
            E_Heal_Zone_Index = (calcIndex + 1) % Pooled_E_Heal_Zone.Count;
            return Pooled_E_Heal_Zone[calcIndex];
            
        }
        // Growth path for enemy heal zones: with lockPoolSize false the list can grow without
        // limit as long as its entries stay active.
        if (lockPoolSize) return null;
        GameObject go = Instantiate(E_Heal_Zone);
        Pooled_E_Heal_Zone.Add(go);
        return go;
    }
}
