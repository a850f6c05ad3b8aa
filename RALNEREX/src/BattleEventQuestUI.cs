using UnityEngine;

/// <summary>
/// Event quest panel with no behaviour yet.
/// </summary>
public class BattleEventQuestUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
