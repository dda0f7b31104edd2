/*
 * Pools Symbol objects. Construct creates a group under this object and fills the queue with
 * inactive copies of the Symbol prefab. InstantiateSymbol hands out an active, Reset symbol, and
 * DestroySymbol takes it back. Construct must run before DestroySymbol, which parents returned
 * objects into the group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SymbolsPool : MonoBehaviour
{
    /// <summary>
    /// Symbol objects will be parented under this cache.
    /// </summary>
    private GameObject _poolObjectsGroup;

    /// <summary>
    /// Cache queue of symbol objects
    /// </summary>
    private Queue<GameObject> _symbolObjectsQueue = new Queue<GameObject>();


    public void Construct (string resourceRequestTag, int initialPoolSize)
    {
        _poolObjectsGroup = new GameObject("PoolObjectsGroup");
        _poolObjectsGroup.transform.parent = transform;

        GameObject symbolPrefab = ResourceManager.sharedManager.LoadPrefab("Symbol", resourceRequestTag);
        for (int i = 0; i < initialPoolSize; ++i) {
            GameObject newSymbol = Instantiate(symbolPrefab);
            newSymbol.transform.parent = _poolObjectsGroup.transform;
            newSymbol.SetActive(false);
            _symbolObjectsQueue.Enqueue(newSymbol);
        }


    }

    public Symbol InstantiateSymbol (string resourceRequestTag)
    {
        GameObject symbolInstance;
        
        // An empty queue falls back to a fresh instance, which is not parented to the pool group.
        if (_symbolObjectsQueue.Count == 0) {
         
            GameObject origSymbolPrefab = ResourceManager.sharedManager.LoadPrefab("Symbol", resourceRequestTag);
            symbolInstance = Instantiate(origSymbolPrefab) as GameObject;
        }
        else {
            symbolInstance = _symbolObjectsQueue.Dequeue();
            symbolInstance.SetActive(true);
            
        }
        
        
        // Every returned object must carry a Symbol component, because Reset is called on it
        // unconditionally.
        var instance = symbolInstance.GetComponent<Symbol>();
        instance.Reset();
        return instance;
    }


    public void DestroySymbol (GameObject symbolObject)
    {
        // Each call adds one queue entry, so an object returned twice would be handed out twice.
        _symbolObjectsQueue.Enqueue(symbolObject);
        symbolObject.SetActive(false);
        symbolObject.transform.parent = _poolObjectsGroup.transform;
    }
}
