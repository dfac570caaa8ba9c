/*
 * A named list of strings that adds nothing to List<string>.
 */
using System.Collections.Generic;

namespace PrintStation.Library.Helpers
{
	public	class	StringList : List<string>
	{
	}
}
