using UnityEngine;

// The place where the ATV, or in a Transport mission the truck, is driven to.
public class DropPoint : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        GamePlay game = GamePlay.instance;
        if (game.levelComplete)
        {
            return;
        }
        if (game.atvTransport)
        {
            game.levelComplete = true;
            StartCoroutine(game.LevelUp());
        }
        else
        {
            // The next ATV, or the level's end when none is left.
            game.ATVIndex++;
            TruckController.ins.dropPointIndex++;
            if (game.atvLoad)
            {
                game.ATVLoad();
            }
            else
            {
                game.ATVUnload();
            }
        }
    }
}
