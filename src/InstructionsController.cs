/*
 * Instructions screen controller that uses the inherited generic interface behaviour unchanged.
 */
using UnityEngine;

public class InstructionsController : GenericInterfaceController {

}
