/*
 * Gathers the game's shared enumerations, callback delegate signatures and lookup methods that map
 * enum values to French display text or colour strings, and map text back to enum values. The text
 * and colour lookups are switch tables keyed on an enum, and each handles an unmatched value its
 * own way: empty string, a numbered error string, "Unknown" plus a logged error, or "FFFFFF". The
 * string-to-enum helpers all call case-insensitive Enum.Parse, so an unknown name throws instead
 * of yielding a default. GetItem is the one helper that turns the empty string into a value. No
 * state is kept: every method is static and every other member is a nested type, so calls can be
 * made in any order.
 */
using UnityEngine;

/// <summary>
/// Holds no instance members, so creating an instance gives access to nothing; callers use the type
/// name and its nested types.
/// </summary>
public class PublicConstants
{
	/// <summary>
	/// The delegate types fix callback signatures only; each takes at most one argument and returns
	/// void, and nothing in this class invokes them.
	/// </summary>
	public delegate void ControlTypeCallback( MainMenuSettings.LastInputType L ) ;
	public delegate void FixedFlagsCallback( bool bFlagsFixed ) ;
	public delegate void PreloadConversationNodeCallback( ConversationNode N ) ;
	public delegate void SaveCallback( SaveGameData D ) ;
	public delegate void AnimationStreamCallback( AnimationClip C ) ;
	public delegate void AudioStreamCallback( AudioClip C ) ;
	public delegate void FloatCallback( float f ) ;
	public delegate void SimpleCallback() ;

	/// <summary>
	/// Turns an item name into an ItemType, ignoring letter case, so "e2_glue" and "E2_GLUE" behave
	/// the same as the exact member name.
	/// </summary>
	public static PublicConstants.ItemType GetItem( string Name )
	{
		// Only the exact empty string maps to None here; a null Name skips this test and reaches
		// Enum.Parse, which throws ArgumentNullException.
		if( Name == string.Empty )
		{
			return PublicConstants.ItemType.None;
		}
		// Enum.Parse throws ArgumentException for a name that matches no member, including
		// whitespace-only text. It also accepts a numeric string such as "3", returning the member
		// at that position.
		return (PublicConstants.ItemType)System.Enum.Parse( typeof( PublicConstants.ItemType ), Name, true ) ;
	}
	/// <summary>
	/// Members take integers from their position, starting at E2_ApplicationForm1 = 0. Inserting a
	/// member in the middle therefore shifts the number of every later member, while lookups by
	/// name are unaffected.
	/// </summary>
	public enum ItemType
	{
		E2_ApplicationForm1,
		E2_ApplicationForm2,
		E2_AutoShopContact,
		E2_BagOfCoins,
		E2_Cheque,
		E2_ClothBag,
		E2_Deed,
		E2_DischargePapers,
		E2_DripBag_Saline,
		E2_DripBag_Empty,
		E2_DripBag_GrapeSoda,
		E2_DriversLicense,
		E2_DriversLicense_Gold,
		E2_EmptyBottle,
		E2_GrapeSoda,
		E2_Passport,
		E2_PatriotmobileAdvert,
		E2_PatriotmobileKeys,
		E2_PhotoOfGrapeBoy,
		E2_PhotoOfKyle,
		E2_PuzzleCube,
		E2_RealEstateContact,
		E2_WitnessStatement,
		E2_Camera,
		E2_MobilePhone,

		E1_JiffyBag,
		E1_Glue,
		E1_JiffyBag_Gluey,
		E1_JiffyBag_Stuck,

		/// <summary>
		/// None follows the 29 real items, so its integer is 29; GetItem returns it for an empty
		/// name and GetItemDescription gives it an empty string.
		/// </summary>
		None
	}
	/// <summary>
	/// Maps each of the 29 real items to its French inventory label. Only None, or an integer cast
	/// to ItemType that names no member, reaches the default branch.
	/// </summary>
	public static string GetItemDescription( PublicConstants.ItemType I )
	{
		switch( I )
		{
			case ItemType.E2_ApplicationForm1 :
				return "Formulaire de demande" ;
			case ItemType.E2_ApplicationForm2 :
				return "Formulaire rempli" ;
			case ItemType.E2_AutoShopContact :
				return "Contact pour auto" ;
			case ItemType.E2_BagOfCoins :
				return "Sac de Pièces" ;
			case ItemType.E2_Cheque :
				return "Chèque de 10000000 $" ;
			case ItemType.E2_ClothBag :
				return "Sac en tissu" ;
			case ItemType.E2_Deed :
				return "Acte de la Crimecave" ;
			case ItemType.E2_DischargePapers :
				return "Documents de décharge" ;
			case ItemType.E2_DripBag_Saline :
				return "Goutte-à-goutte avec solution saline" ;
			case ItemType.E2_DripBag_Empty :
				return "Sac de goutte-à-goutte(Vide)" ;
			case ItemType.E2_DripBag_GrapeSoda :
				return "Sac de goutte-à-goutte avec du Soda au raisin" ;
			case ItemType.E2_DriversLicense :
				return "Permis de conduire" ;
			case ItemType.E2_DriversLicense_Gold :
				return "Licence Classe S" ;
			case ItemType.E2_EmptyBottle :
				return "Bouteille vide" ;
			case ItemType.E2_GrapeSoda :
				return "Soda au raisin";
			case ItemType.E2_Passport :
				return "Passeport de Kyle";
			case ItemType.E2_PatriotmobileAdvert :
				return "Publicité pour la Coeurmobile" ;
			case ItemType.E2_PatriotmobileKeys :
				return "Clés de la Patriotemobile" ;
			case ItemType.E2_PhotoOfGrapeBoy :
				return "Photo";
			case ItemType.E2_PhotoOfKyle :
				return "Photo de Kyle" ;
			case ItemType.E2_PuzzleCube :
				return "Rubik's Cube";
			case ItemType.E2_RealEstateContact :
				return "Contact Agence immobilière" ;
			case ItemType.E2_WitnessStatement :
				return "Déclaration de témoin" ;
			case ItemType.E2_Camera :
				return "Appareil photo";
			case ItemType.E2_MobilePhone :
				return "Téléphone Portable";
			case ItemType.E1_JiffyBag :
				return "Enveloppe matelassée";
			case ItemType.E1_Glue :
				return "Colle" ;
			case ItemType.E1_JiffyBag_Gluey :
				return "Enveloppe collée";
			case ItemType.E1_JiffyBag_Stuck :
				return "Enveloppe fermée";
			// An empty string rather than an exception, so a caller that needs to spot a missing
			// label must test for string.Empty.
			default :
				return string.Empty ;
		}
	}
	/// <summary>
	/// Three states in ascending order (0, 1, 2), so comparing the underlying integers follows the
	/// order Unstarted, Active, Complete.
	/// </summary>
	public enum TaskState
	{
		Unstarted,
		Active,
		Complete
	} ;
	public enum Episode
	{
		E1,
		E2,
		E3
	} ;
	/// <summary>
	/// Sixteen named characters plus None; both GetCharacterColour(Character) and
	/// GetCharacterDisplayName have a case for every member except None.
	/// </summary>
	public enum Character
	{
		PurplePatriot,
		Mel,
		Kyle,
		Samantha,
		BleedingHeart,
		GodlessFairy,
		ColdWarWarrior,
		Consuela,
		Stan,
		NurseJulie,
		Ken,
		RussianSoldier,
		Penelope,
		Kirk,
		Stefan,
		Narrator,
		None
	} ;
	/// <summary>
	/// This overload matches a displayed name string, not an enum. The comparison is exact and
	/// case-sensitive, accents included, so "Penelope" without the accent falls through.
	/// </summary>
	public static string GetCharacterColour( string C )
	{
		// Only four strings are listed. Any other name, including other display names such as
		// "Kyle" or "Mel", and null, ends at the "FFFFFF" fallback.
		switch( C )
		{
			case "Stefan" :
				return "FF22CC";
			case "Pénélope" :
				return "999900";
			case "Kirk" :
				return "660000";
			case "Narrateur" :
				return "336699" ;
		}
		// Fallback for every string not listed above.
		return "FFFFFF" ;
	}
	/// <summary>
	/// Returns a six-character hex string for each of the 16 named characters, with no leading '#'.
	/// </summary>
	public static string GetCharacterColour( PublicConstants.Character C )
	{
		switch( C )
		{
			case Character.BleedingHeart :
				return "FF0000";
			case Character.ColdWarWarrior :
				return "006699" ;
			case Character.Consuela :
				return "AA0000" ;
			case Character.GodlessFairy :
				return "FF3366";
			case Character.Ken :
				return "666666" ;
			case Character.Kyle :
				return "FF00FF" ;
			case Character.Mel :
				return "000066" ;
			case Character.NurseJulie :
				return "330066" ;
			case Character.PurplePatriot :
				return "DD00DD";
			case Character.RussianSoldier :
				return "006600";
			case Character.Samantha :
				return "AA9900" ;
			case Character.Stan :
				return "660000" ;
			case Character.Stefan :
				return "666600";
			case Character.Penelope :
				return "990000";
			case Character.Kirk :
				return "3333AA" ;
			case Character.Narrator :
				return "336699" ;
		}
		// Reached only by None or by an integer cast to Character that names no member.
		return "FFFFFF" ;
	}
	/// <summary>
	/// Returns the French name shown for each character. The result for Narrator is the same string
	/// the string overload of GetCharacterColour matches, so that overload can be fed this name
	/// directly.
	/// </summary>
	public static string GetCharacterDisplayName( PublicConstants.Character C )
	{
		switch( C )
		{
			case Character.BleedingHeart :
				return "Coeur Blessé";
			case Character.ColdWarWarrior :
				return "Guerrier de la Guerre Froide" ;
			case Character.Consuela :
				return "Consuela" ;
			case Character.GodlessFairy :
				return "Super-héro Flamboyant " ;
			case Character.Ken :
				return "Ken" ;
			case Character.Kyle :
				return "Kyle" ;
			case Character.Mel :
				return "Mel" ;
			case Character.NurseJulie :
				return "Julie l'Infirmière" ;
			case Character.PurplePatriot :
				return "Patriote Pourpre";
			case Character.RussianSoldier :
				return "Terroriste" ;
			case Character.Samantha :
				return "Samantha" ;
			case Character.Stan :
				return "Stan" ;
			case Character.Penelope :
				return "Pénélope";
			case Character.Kirk :
				return "Kirk";
			case Character.Stefan :
				return "Stefan";
			case Character.Narrator :
				return "Narrateur" ;
		}

		// None yields an empty string here, while the colour lookup gives None "FFFFFF".
		return string.Empty ;
	}
	/// <summary>
	/// Eight tasks, all from episode two. GetEpisodeTaskTitle and GetEpisodeTaskDescription each
	/// have a case for all eight.
	/// </summary>
	public enum EpisodeTask
	{
		E2_InvestigateTheBanging,
		E2_RescueThePurplePatriot,
		E2_MakeAPlan,
		E2_GetMoney,
		E2_ObtainSuperheroLicense,
		E2_ObtainPatriotmobile,
		E2_ObtainCrimecave,
		E2_TransformIntoKyle
	};
	/// <summary>
	/// Returns a short French title for the task. Each defined member is covered, so the fallback
	/// below only fires for undefined cast values.
	/// </summary>
	public static string GetEpisodeTaskTitle( PublicConstants.EpisodeTask T )
	{
		switch( T )
		{
			case EpisodeTask.E2_InvestigateTheBanging :
				return "Enquêter sur le bruit" ;
			case EpisodeTask.E2_RescueThePurplePatriot :
				return "Sauver le Patriote Pourpre" ;
			case EpisodeTask.E2_MakeAPlan :
				return "Faire un Plan" ;
			case EpisodeTask.E2_GetMoney :
				return "Assurer le financement" ;
			case EpisodeTask.E2_ObtainSuperheroLicense :
				return "Obtenir une licence" ;
			case EpisodeTask.E2_ObtainPatriotmobile :
				return "Obtenir une Super-voiture" ;
			case EpisodeTask.E2_ObtainCrimecave :
				return "Obtenir un Quartier Général" ;
			case EpisodeTask.E2_TransformIntoKyle :
				return "Se transformer en Kyle" ;
		}
		// Concatenating the enum calls its ToString, which gives the member name, or the bare
		// integer for an undefined value; for example (EpisodeTask)12 gives "...not found:12".
		return "Error 101: Task description not found:" + T ;
	}
	/// <summary>
	/// Thirteen sub-tasks; the prefix after E2_ names the task they belong to, though no code here
	/// links a sub-task to its EpisodeTask.
	/// </summary>
	public enum EpisodeSubTask
	{
		E2_GetMoney_DischargePapers,
		E2_GetMoney_Passport,
		E2_GetMoney_PhotoOfKyle,
		E2_TransformIntoKyle_PhoneBooth,
		E2_TransformIntoKyle_SpinAround,
		E2_TransformIntoKyle_GetAngry,
		E2_TransformIntoKyle_UseWardrobe,
		E2_SuperheroLicense_GetEndorsement,
		E2_SuperheroLicense_GetCrimecaveDeed,
		E2_SuperheroLicense_GetVehicleRegistration,
		E2_SuperheroLicense_GetUpgradedDriversLicense,
		E2_SuperheroLicense_Register,
		E2_SuperheroLicense_PreRegister
	} ;
	/// <summary>
	/// Locations for three episodes in one enum. Only the eight E2_ members have names in
	/// GetMapLocation(MapLocation); E1_ and E3_ members reach its error path.
	/// </summary>
	public enum MapLocation
	{
		// Episode 1:
		E1_KyleAndMelApartment,
		E1_Theatre,
		E1_NYPDPrecinct,
		E1_Park,
		E1_Hospital,

		// Episode 2:
		E2_KyleAndMelApartment,
		E2_PatriotCave,
		E2_CityHall,
		E2_TVProductionOffice,
		E2_Hospital,
		E2_NYPDPrecinct,
		E2_TrueBelievers,
		E2_Park,

		// Episode 3:
		E3_KyleAndMelApartment,
		E3_PatriotCave,
		E3_CityHall,
		E3_TrueBelievers,
		E3_NYPDPrecinct,
		E3_WilsonChaseBank,
		E3_EllisIsland
 	} ;
	/// <summary>
	/// Returns the long French explanation for a sub-task. All 13 members have a case, so the error
	/// string below appears only for integers cast to EpisodeSubTask that name no member.
	/// </summary>
	public static string GetEpisodeSubTaskDescription( PublicConstants.EpisodeSubTask ST )
	{
		switch( ST )
		{
			case EpisodeSubTask.E2_SuperheroLicense_GetCrimecaveDeed :
				return "Pour vous inscrire en tant que super-héros, vous devez avoir un repaire. Tant que vous pouvez prouver, d'une certaine façon, que vous en êtes propriétaire, cela devrait suffire à satisfaire le lieutenant Griffith." ;
			case EpisodeSubTask.E2_SuperheroLicense_GetEndorsement :
				return "Les super-héros font généralement de bonnes actions pour les citoyens, et vous n'êtes pas autorisé à être une exception. Si vous voulez vous inscrire officiellement, vous aurez besoin d'une déclaration signée d'un citoyen de New York décrivant la bonne action que vous avez faite pour lui." ;
			case EpisodeSubTask.E2_SuperheroLicense_GetUpgradedDriversLicense :
				return "Apparemment, vous n'êtes pas autorisé à acheter un véhicule de classe super héros tant que vous n'aurez pas mis à niveau votre permis de conduire. Vous allez avoir besoin de savoir où acquérir une telle chose, puis ensuite de trouver un moyen d'en obtenir un. Et vite !" ;
			case EpisodeSubTask.E2_SuperheroLicense_GetVehicleRegistration :
				return "De nos jours, vous ne pouvez pas vous présenter à un événement majeur de super-héros dans une Hibiki Duo et vous attendre à être respecté par vos pairs. Vous avez besoin d'un véhicule haut de gamme pour super-héros. Le Lieutenant Griffith vous demandera une preuve de propriété, alors ne pensez même pas à tricher." ;
			case EpisodeSubTask.E2_SuperheroLicense_Register :
				return "Une fois que vous aurez rempli toutes les autres exigences pour la licence de super-héros, vous devrez retourner voir le lieutenant Griffith au NYPD avec votre formulaire de demande dûment rempli. Si tout est correct, elle avalisera votre inscription." ;
			case EpisodeSubTask.E2_SuperheroLicense_PreRegister :
				return "Afin de vous enregistrer officiellement comme super-héros, vous devez obtenir une licence. Le lieutenant Griffith du NYPD pourrait probablement arranger ça pour vous." ;
			case EpisodeSubTask.E2_TransformIntoKyle_GetAngry :
				return "Tourner sur vous-même ou utiliser une cabine téléphonique se sont avérés être des échecs lamentables. La seule chose qui vous reste, c'est de vous mettre en colère. Non vraiment, certains super-héros se transforment en leur alter-ego quand ils se fâchent. Trouver quelque chose qui vous mettra assez en colère pour vous transformer." ;
			case EpisodeSubTask.E2_TransformIntoKyle_UseWardrobe :
				return "Vous avez essayé tous les mécanismes de transformation que vous pouviez imaginer. Peut-être qu'il est temps d'essayer d'entrer dans votre placard et de vous y transformer. L'armoire dans votre chambre est assez grande, après tout. Si vous parvenez à vous retransformer en Kyle, n'oubliez pas de prendre une photo de vous comme preuve." ;
			case EpisodeSubTask.E2_TransformIntoKyle_PhoneBooth :
				return "Apparemment, beaucoup de super-héros utilisent des cabines téléphoniques afin de se retransformer en son alter-ego. Trouvez un appareil photo numérique pour Mel et trouvez une cabine téléphonique. Voyez esnsuite si vous pouvez vous transformer en Kyle." ;
			case EpisodeSubTask.E2_TransformIntoKyle_SpinAround :
				return "Les cabines téléphoniques ne semblent ne pas être votre moyen de transformation favori. Un autre moyen de transformation très populaire consiste à tourner follement sur soi-. Votre équilibre n'etant pas particulièrement bon, vous pourriez avoir besoin d’aide." ;
			case EpisodeSubTask.E2_GetMoney_DischargePapers :
				return "La réceptionniste des bureaux de télévision essaie de vous rendre les choses difficiles. Elle ne vous donnera pas votre chèque de compensation tant que vous ne pourrez pas prouver que vous avez eu une décharge de l'hôpital. Vous aurez besoin de ce document fait par l'Infirmière Julie." ;
			case EpisodeSubTask.E2_GetMoney_Passport :
				return "La réceptionniste des bureaux de télévision prétend ne pas vous reconnaître. Il est probable qu'elle ment, mais il semble que vous l'aurez par l'humour. Trouver votre passeport et prenez-le lui." ;
			case EpisodeSubTask.E2_GetMoney_PhotoOfKyle :
				return "La réceptionniste des bureaux de télévision est déterminée à vous empêcher de percevoir votre indemnité. Cette fois, elle insiste pour voir une photo de vous en tant que votre alter-ego, Kyle. D'une façon ou d'une autre, vous devrez vous transformer en Kyle et obtenir que Mel prenne une photo de vous." ;
		}

		// Uses code 102, so it can be told apart from the 101 used by both task lookups.
		return "Error 102: Sub-Task description not found:" + ST ;
	}
	/// <summary>
	/// Returns the French paragraph for a task. For PreRegister and ObtainSuperheroLicense the
	/// sub-task and task descriptions use the same text.
	/// </summary>
	public static string GetEpisodeTaskDescription( PublicConstants.EpisodeTask T )
	{
		switch( T )
		{
			case EpisodeTask.E2_InvestigateTheBanging :
				return "Il y a un gros bruit provenant de quelque part à proximité. Ça semble urgent, alors vous feriez mieux de savoir d'où il vient." ;
			case EpisodeTask.E2_RescueThePurplePatriot :
				return "Il y a quelque chose qui est tellement collé à la fenêtre qu'une peau de chamois et une bouteille de nettoyant ne pourraient pas l'enlever. Vous devez trouver un moyen de faire entrer le Patriote Pourpre dans l'appartement." ;
			case EpisodeTask.E2_MakeAPlan :
				return "Si vous devez vous inscrire comme super-héros officiel, vous aurez besoin de l'aide de Mel pour élaborer un plan. Parlez-lui des choses que vous pensez avoir besoin pour être pris au sérieux comme super-héros. Il fera un plan à partir de vos idées." ;
			case EpisodeTask.E2_GetMoney :
				return "Afin de créer votre équipe de super-héros, vous devrez obtenir un financement. Apparemment, il y a un chèque qui vous attend aux bureaux de la compagnie de production de télévision qui fait les America's Got Superpowers." ;
			case EpisodeTask.E2_ObtainSuperheroLicense :
				return "Afin de vous enregistrer officiellement comme super-héros, vous devez obtenir une licence. Le lieutenant Griffith du NYPD pourrait probablement arranger ça pour vous." ;
			case EpisodeTask.E2_ObtainPatriotmobile :
				return "Votre voiture minable ne pourra pas faire l'affaire comme véhicule de super héros. Vous devez trouver une puissante super-voiture pour être pris au sérieux." ;
			case EpisodeTask.E2_ObtainCrimecave :
				return "Apparemment, se servir d'un immeuble d'East Harlem comme base d'opérations pour un super-héros ne fera pas bonne impression. Vous devez trouver un endroit approprié pour votre repaire." ;
			case EpisodeTask.E2_TransformIntoKyle :
				return "La réceptionniste des bureaux de télévision veut une photo de vous en tant que Kyle, votre alter-ego. Vous devez trouver un moyen de vous transformer en Kyle et demander à Mel de vous prendre en photo." ;
		}

		// A value without a case here returns this error text instead of throwing.
		return "Error 101: Task description not found:" + T ;
	}
	/// <summary>
	/// Returns a French place name for E2_ locations. Any other value logs an error through Unity's
	/// Debug.LogError and still returns a string, so play carries on.
	/// </summary>
	public static string GetMapLocation( PublicConstants.MapLocation M )
	{
		switch( M )
		{
			case MapLocation.E2_CityHall :
				return "Hôtel de ville";
			case MapLocation.E2_KyleAndMelApartment :
				return "Appartement de Kyle" ;
			case MapLocation.E2_NYPDPrecinct :
				return "Poste du NYPD" ;
			case MapLocation.E2_Hospital :
				return "Hôpital Laide Vue" ;
			case MapLocation.E2_Park :
				return "Parc" ;
			case MapLocation.E2_PatriotCave :
				return "Le Repaire du Patriote" ;
			case MapLocation.E2_TrueBelievers :
				return "True Believers" ;
			case MapLocation.E2_TVProductionOffice :
				return "Studios TV" ;
		}

		// For example, MapLocation.E1_Park logs "Location Not Found::E1_Park" and the method
		// returns "Unknown".
		Debug.LogError( "Location Not Found::" + M ) ;
		return "Unknown" ;
	}
	/// <summary>
	/// Overload by parameter type: a string argument picks this parse instead of the display-name
	/// lookup. An unknown or null name throws, and there is no empty-string shortcut as in GetItem.
	/// </summary>
	public static PublicConstants.MapLocation GetMapLocation( string Name )
	{
		return (PublicConstants.MapLocation)System.Enum.Parse( typeof( PublicConstants.MapLocation  ), Name, true ) ;
	}
	/// <summary>
	/// Case-insensitive name-to-value parse. It throws on null, empty or unknown text, and returns
	/// undefined values for out-of-range numeric strings.
	/// </summary>
	public static PublicConstants.EpisodeTask GetEpisodeTask( string Name )
	{
		return (PublicConstants.EpisodeTask)System.Enum.Parse( typeof( PublicConstants.EpisodeTask ), Name, true ) ;
	}
	/// <summary>
	/// Same parse rules as GetEpisodeTask, applied to EpisodeSubTask names.
	/// </summary>
	public static PublicConstants.EpisodeSubTask GetEpisodeSubTask( string Name )
	{
		return (PublicConstants.EpisodeSubTask)System.Enum.Parse( typeof( PublicConstants.EpisodeSubTask ), Name, true ) ;
	}
	/// <summary>
	/// Story flags for episodes one and two in one list. E1_ members are placed after many E2_
	/// members, so the prefix says nothing about the integer order. Each member's number is its
	/// position, so only adding at the end keeps existing numbers unchanged.
	/// </summary>
	public enum EpisodeFlag
	{
		E2_OpeningIntroPlayed,
		E2_BlindsAreOpen,
		E2_NurseJulieMentionedTheStudio,
		E2_LearnedAboutStudioCompensation,
		E2_LearnedAboutKylesPowers,
		E2_KyleIsASuperhero,
		E2_KyleIsALittleCalmer,
		E2_AskedIfICanVisitKyle,
		E2_NurseJulieInApartment,
		E2_KyleOnWindowLedge,
		E2_WindowIntroPlayed,
		E2_ReadNewspaper,
		E2_ExaminedMel,
		E2_SpokenToMel,
		E2_SpokenToMel2,
		E2_SpokenToMel3,
		E2_UsedComputerToGetRealEstateInfo,
		E2_UsedComputerToGetCarDealerInfo,
		E2_NurseJulieWouldEndorseYou,
		E2_FlamboyantSuperheroWantsProofNurseJulieIsAKiller,
		E2_AskedMelAboutEndorsement1,
		E2_AskedMelAboutEndorsement2,
		E2_SamanthaHasExplainedTheEndorsement,
		E2_ConsuelaWantsAPhotoOfKyle,
		E2_PhotoOfKyleFound,
		E2_CompensationChequeCollected,
		E2_BedsideDrawerOpen,
		E2_TakenCamera,
		E2_ConsuelaWantsPassport,
		E2_TakenPassport,
		E2_OutsideApartment_OpeningCutscenePlayed,		
		E2_ExaminedConsuela,
		E2_SpokenToConsuela,
		E2_SpokenToConsuela2,
		E2_SpokenToConsuela3,
		E2_SpokenToConsuela4,
		E2_SuggestedRealityTVShow1,
		E2_SuggestedRealityTVShow2,
		E2_SuggestedRealityTVShow3,
		E2_SuggestedRealityTVShow4,
		E2_SuggestedRealityTVShow5,
		E2_SuggestedRealityTVShow6,
		E2_SuggestedRealityTVShow7,
		E2_SuggestedRealityTVShow8,
		E2_SuggestedRealityTVShow9,
		E2_SuggestedRealityTVShow10,
		E2_SuggestedRealityTVShow11,
		E2_SuggestedRealityTVShow12,
		E2_SuggestedRealityTVShow13,
		E2_SuggestedRealityTVShow14,
		E2_SuggestedRealityTVShow15,
		E2_SuggestedRealityTVShow16,
		E2_AskedConsuelaForCheck,
		E2_HaveDischargePapers,
		E2_HavePassport,
		E2_SpokenToNurseJulie,
		E2_SpokenToNurseJulie2,
		E2_PoisonedPatient,
		E2_WatchedNurseJulieTakeDripBehindCurtain,
		E2_DripBagTaken,
		E2_DripBagFilledWithGrapeSoda,
		E2_NurseJulieRefusedToDischargeYou,
		E2_ExaminedGrapeSoda,
		E2_PatientUsingSalineSolution,
		E2_NurseJulieBeratedYouForPoisoningPatient,
		E2_HavePhotoOfKyle,
		E2_AskedMelAboutTransformMechanism,
		E2_PhoneBoxDestroyed,
		E2_ClosetUnstuck,
		E2_ClosetOpen,
		E2_BasementIntroPlayed,
		E2_CityHallUnlocked,
		E2_ParkUnlocked,
		E2_TrueBelieversUnlocked,
		E2_CrimecaveIntroPlayed,
		E2_SpokenToStan1,
		E2_SpokenToStan2,
		E2_SpokenToStan3,
		E2_StanIsTheOwner,
		E2_PatriotNeedsAnEndorsement,
		E2_NeedAPatriotmobile,
		E2_HaveAPatriotmobile,
		E2_CalledAutoShop,
		E2_SpokenToFlamboyant_TB_1,
		E2_SpokenToFlamboyant_TB_2,
		E2_SpokenToFlamboyant_TB_3,
		E2_GotEvidenceOnNurseJulie,
		E2_NeedEvidenceOnNurseJulie,
		E2_SentFlamboyantSuperheroAfterNurseJulie,
		E2_SpokenToSam1,
		E2_SpokenToSam2,
		E2_SpokenToSam3,
		E2_AskedSamAboutBeingFamous,
		E2_PatriotmobileAdTaken,
		E2_ReadTBCorkboard1,
		E2_ReadTBCorkboard2,
		E2_ReadTBCorkboard3,
		E2_ReadTBCorkboard4,
		E2_ReadTBCorkboard5,
		E2_CalledRealEstateAgent,
		E2_SpokenToBleedingHeart1,
		E2_SpokenToBleedingHeart2,
		E2_SpokenToBleedingHeart3,
		E2_AskedDetail1AboutCar,
		E2_AskedDetail2AboutCar,
		E2_AskedDetail3AboutCar,
		E2_AskedDetail4AboutCar,
		E2_AskedImportantDetailsAboutCar,
		E2_NeedSuperheroDriversLicense,
		E2_HaveSuperheroDriversLicense,
		E2_MelWarnedYouAboutNotAskingQuestions,
		E2_SpokenToCWW1,
		E2_SpokenToCWW2,
		E2_SpokenToCWW3,
		E2_ColdWarWarriorWantsBribeForDriversLicense,
		E2_Got200InChange,
		E2_ExaminedClothBag,
		E2_HavePermissionToTakeClothBag,
		E2_CoinboxIsOpen,
		E2_OutsideApartment_CarCutscenePlayed,
		E2_SpokenToFlamTwo1,
		E2_SpokenToFlamTwo2,
		E2_SpokenToFlamTwo3,
		E2_HadFlamboyantSuperheroArrested,
		E2_SamanthaInsistsOnSeeingHeartmobile,
		E2_PatriotBroughtHeartmobile,
		E2_OfficiallyRegisteredAsSLOP,
		E2_PatriotSpokenToMel2,
		E2_DoneCrimecaveClosing,
		E2_ApologizedForGroupName,
		E2_AskedAboutPopup,
		E2_Mel_Hint_Unlocked_001,
		E2_Mel_Hint_Unlocked_002,
		E2_Mel_Hint_Unlocked_003,
		E2_Mel_Hint_Unlocked_004,
		E2_Mel_Hint_Unlocked_005,
		E2_Mel_Hint_Unlocked_006,
		E2_Mel_Hint_Unlocked_007,
		E2_Mel_Hint_Unlocked_008,
		E2_Mel_Hint_Unlocked_009,
		E2_Mel_Hint_Unlocked_010,
		E2_Mel_Hint_Unlocked_011,
		E2_Mel_Hint_Unlocked_012,
		E2_Mel_Hint_Unlocked_013,
		E2_Mel_Hint_Unlocked_014,
		E2_Mel_Hint_Unlocked_015,
		E2_Mel_Hint_Unlocked_016,
		E2_Mel_Hint_Unlocked_017,
		E2_Mel_Hint_Unlocked_018,
		E2_Mel_Hint_Unlocked_019,
		E2_Mel_Hint_Unlocked_020,
		E2_Mel_Hint_Unlocked_021,
		E2_Mel_Hint_Unlocked_022,
		E2_Mel_Hint_Unlocked_023,
		E2_Mel_Hint_Unlocked_024,
		E2_Mel_Hint_Unlocked_025,
		E2_Mel_Hint_Unlocked_026,
		E2_Mel_Hint_Unlocked_027,
		E2_Mel_Hint_Unlocked_028,
		E2_Mel_Hint_Unlocked_029,
		E2_Mel_Hint_Unlocked_030,
		E2_Mel_Hint_Unlocked_031,
		E2_Mel_Hint_Unlocked_032,
		E2_Mel_Hint_Unlocked_033,
		E2_Mel_Hint_Unlocked_034,
		E2_Mel_Hint_Unlocked_035,
		E2_Mel_Hint_Unlocked_036,
		E2_Mel_Hint_Unlocked_037,
		E2_Mel_Hint_Unlocked_038,
		E2_Mel_Hint_Unlocked_039,
		E2_Mel_Hint_Unlocked_040,
		E2_Mel_Hint_Unlocked_041,
		E2_Mel_Hint_Unlocked_042,
		E2_Mel_Hint_Unlocked_043,
		E2_Mel_Hint_Unlocked_044,
		E2_Mel_Hint_Unlocked_045,
		E2_Mel_Hint_Unlocked_031B,
		E2_Mel_Hint_Unlocked_035B,
		E2_MelOpeningBlinds,
		E2_MelKnowsAboutLockbox,
		E2_AskedForHelpBeingDischarged,
		E2_AskedMelForHelp,
		E2_Examined_FlamboyantSuperhero,
		E2_StanHasGivenYouDrinks,
		E2_TriedToTakeAPhotoOfNothingImportant,
		E2_ExaminedPatriotmobileAd,
		E2_AskedSamAboutUpgradedLicense,
		E2_ExaminedCityHallNoticeboard1,
		E2_ExaminedCityHallNoticeboard2,
		E2_ExaminedCityHallNoticeboard3,
		E2_PatriotKnowsWhatHappenedAtTheHospital,
		E1_Tutorial_Intro_Played,
		E1_Tutorial_EnvelopeTaken,
		E1_Tutorial_GlueTaken,
		E1_Tutorial_EnvelopeExamined,
		E1_Tutorial_ExaminedInbox1,
		E1_Tutorial_ExaminedInbox2,
		E1_Tutorial_ExaminedGlueyEnvelope1,
		E1_Tutorial_ExaminedGlueyEnvelope2,
		E1_Tutorial_Hint1_Unlocked,
		E1_Tutorial_Hint2_Unlocked,
		E1_Tutorial_Hint3_Unlocked,
		E1_Tutorial_Hint4_Unlocked,
		E1_Tutorial_Hint5_Unlocked,
		E1_Tutorial_Hint6_Unlocked,
		E1_Tutorial_RefusedToTakeEnvelope,
		E1_Tutorial_RefusedToTakeGlue,
		E2_MelExplained_Patriotputer,
		E2_MelExplained_Gym,
		E2_AskedMelHowToTurnIntoKyle,
		E2_PickedUpClothBag,
		E1_LockOutInventoryScreen,
		E2_ConsuelaHasOfferedEndorsement,
		E2_Useless
	} ;
	/// <summary>
	/// Parses a flag name without regard to case and throws on an unknown one, so a misspelt flag
	/// name fails at the call instead of quietly mapping to some default flag.
	/// </summary>
	public static PublicConstants.EpisodeFlag GetEpisodeFlag( string Name )
	{
		return (PublicConstants.EpisodeFlag)System.Enum.Parse( typeof( PublicConstants.EpisodeFlag ), Name, true ) ;
	}

	/// <summary>
	/// Achievement names in upper case; GetAchievement ignores case, so lower- or mixed-case input
	/// still parses.
	/// </summary>
	public enum Achievement
	{
		SLOP_E2_THANKSOBAMA,
		SLOP_E2_IFYOUCOULDSEEWHATICANSEE,
		SLOP_E2_USEDCARS,
		SLOP_E2_ABIGHOLE,
		SLOP_E2_JUSTCHECKING,
		SLOP_E2_THECOLORPURPLE,
		SLOP_E2_IDISCHARGEDMYSELF,
		SLOP_E2_IAMWHOIAM,
		SLOP_E2_COLLECTCALL,
		SLOP_E2_YOUSPINMEROUNDROUND,
		SLOP_E2_DONTGETEVENGETMAD,
		SLOP_E2_AFRIENDINDEED,
		SLOP_E2_SAYCHEESEBURGER,
		SLOP_E2_WEREINTHEMONEY,
		SLOP_E2_SEETHATCAR,
		SLOP_E2_KICKTHETYRES,
		SLOP_E2_IMSPECIAL,
		SLOP_E2_ENTRAPPED,
		SLOP_E2_INTHEFRAME,
		SLOP_E2_SUPREMECAUGHT,
		SLOP_E2_ANICYTHREAT
	} ;
	/// <summary>
	/// Same Enum.Parse behaviour as the other helpers: an unknown name throws ArgumentException and
	/// null throws ArgumentNullException.
	/// </summary>
	public static PublicConstants.Achievement GetAchievement( string Name )
	{
		return (PublicConstants.Achievement)System.Enum.Parse( typeof( PublicConstants.Achievement ), Name, true ) ;
	}
	/// <summary>
	/// Each value is assigned explicitly, so reordering or inserting members leaves the existing
	/// numbers 0 to 5 where they are. The trailing comma after PingPong is legal C#.
	/// </summary>
	public enum CustomWrapMode
	{
		Clamp = 0,
		ClampForever = 1,
		Default = 2,
		Loop = 3,
		Once = 4,
		PingPong = 5,
	}
	/// <summary>
	/// Four value kinds with implicit numbers 0 to 3 in the order listed; no method in this class
	/// reads them.
	/// </summary>
	public enum MessageType
	{
		Float,
		Int,
		String,
		Bool
	} ; 
}
