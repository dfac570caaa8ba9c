/*
 * Fade effect set to run from 0.0 to 1.0 at the caller's speedRatio.
 */
using PrintStation.Library.Graphics;

namespace PrintStation.Library.Graphics
{
	public	class	FadeInEffect : FadeEffect
	{
		#region		Constructors

		public FadeInEffect( double speedRatio ) : base( 0.0, 1.0, speedRatio )
		{
		}

		#endregion
	}
}
