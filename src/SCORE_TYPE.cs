/*
 * Maps each corail, cell or phosphore destruction or impact event to an integer score.
 */
using UnityEngine;

public enum SCORE_TYPE {
	DESTRUCTION_PETIT_CORAIL 			= 200,
	DESTRUCTION_CORAIL 					= 400,
	DESTRUCTION_RECTANGLE_CORAIL		= 800,
	/// <summary>
	/// Several members share 400 or 200, so casting such ints back yields ambiguous names.
	/// </summary>
	DESTRUCTION_PETIT_RECTANGLE_CORAIL	= 400,
	DESTRUCTION_PETIT_CELL 				= 100,
	DESTRUCTION_CELL 					= 200,	
	DESTRUCTION_RECTANGLE_CELL 			= 400,
	DESTRUCTION_PETIT_RECTANGLE_CELL 	= 200,	
	DESTRUCTION_PHOSPHORE 				= 5000,
	IMPACT_CORAIL						= 400,
	IMPACT_CELL 						= 200,
	IMPACT_PHOSPHORE 					= 2000
}
