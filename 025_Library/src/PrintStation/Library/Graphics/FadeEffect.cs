using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace PrintStation.Library.Graphics
{
	/// <summary>
	/// Animates an element's opacity from one value to another over one second divided by the
	/// speed ratio, and raises Completed when the animation ends.
	/// </summary>
	public	class	FadeEffect
	{
		#region		Fields

		private	readonly	double	_from;
		private	readonly	double	_to;
		private	readonly	double	_speedRatio;

		#endregion

		#region		Constructors

		public FadeEffect( double from, double to, double speedRatio )
		{
			_from = from;
			_to = to;
			_speedRatio = speedRatio;
		}

		#endregion

		#region		Events

		public	event	EventHandler	Completed;

		#endregion

		#region		Public Methods

		public	void	Start( UIElement element )
		{
			DoubleAnimation	animation = new DoubleAnimation( _from, _to, new Duration( TimeSpan.FromSeconds( 1.0 ) ) );

			animation.SpeedRatio = _speedRatio;
			animation.Completed += delegate( object sender, EventArgs e )
			{
				EventHandler	completed = Completed;

				if ( completed != null )
					completed( this, EventArgs.Empty );
			};

			element.BeginAnimation( UIElement.OpacityProperty, animation );
		}

		#endregion
	}
}
