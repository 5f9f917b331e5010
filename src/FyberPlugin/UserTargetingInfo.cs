/*
 * Enumerations describing user profile attributes: gender, marital status, sexual orientation,
 * connection type, education level and ethnicity.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FyberPlugin
{
	public enum UserGender
	{
		male,
		female,
		other
	}
	
	public enum UserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}
	
	public enum UserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	}
	public enum UserConnection
	{
		wifi,
		three_g
	}

	public enum UserEducation
	{
		other,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate
	}
	
	public enum UserEthnicity
	{
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}
}
