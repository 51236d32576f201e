using UnityEngine;

public class SetSelfPosition : MonoBehaviour
{
    public Transform[] Positions;
    // Use this for initialization
	void Start ()
    {
        // Positions is indexed by level number, so it needs an entry up to the highest level; a
        // null entry keeps the scene pose.
        if(Positions[LevelSelection.currentLevel])
        {
            transform.position = Positions[LevelSelection.currentLevel].position;
            transform.rotation = Positions[LevelSelection.currentLevel].rotation;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {

	}
}
