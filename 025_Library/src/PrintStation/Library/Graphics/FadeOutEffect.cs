/*
 * Fade effect set to run from 1.0 down to 0.0 at the caller's speedRatio.
 */
using PrintStation.Library.Graphics;

namespace PrintStation.Library.Graphics
{
	public	class	FadeOutEffect : FadeEffect
	{
		#region		Constructors

		public FadeOutEffect( double speedRatio ) : base( 1.0, 0.0, speedRatio )
		{
		}

		#endregion
	}
}
