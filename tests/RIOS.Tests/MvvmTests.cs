using BradaVan.Common.Visual.MVVM;
using Xunit;

namespace RIOS.Tests
{
	public class MvvmTests
	{
		[Fact]
		public void GUIActionRunsItsActionWithTheParameterAndAsksItsPredicate()
		{
			object got = null;
			bool allowed = false;
			var action = new GUIAction(p => got = p, p => allowed, "Delete", "/CHWCommon;component/Resources/erase.png");

			Assert.False(action.CanExecute(null));
			allowed = true;
			Assert.True(action.CanExecute(null));
			action.Execute("x");
			Assert.Equal("x", got);
			Assert.Equal("Delete", action.Text);
		}

		[Fact]
		public void GUIActionWithoutPredicateCanAlwaysExecute()
		{
			Assert.True(new GUIAction(p => { }).CanExecute(null));
		}

		[Fact]
		public void ObservableSortedListKeepsOrderOnAddAndRemove()
		{
			var list = new ObservableSortedList<string> { "m", "c", "x", "a" };
			Assert.Equal(new[] { "a", "c", "m", "x" }, list);
			list.Remove("c");
			list.Add("b");
			list.Add("z");
			Assert.Equal(new[] { "a", "b", "m", "x", "z" }, list);
		}
	}
}
