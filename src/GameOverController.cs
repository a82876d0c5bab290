/*
 * Game-over screen controller that uses the inherited generic interface behaviour unchanged.
 */
using UnityEngine;
public class GameOverController : GenericInterfaceController {

}
