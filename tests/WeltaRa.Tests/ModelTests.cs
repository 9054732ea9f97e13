/*
 * Checks behaviour shared by models derived from BaseModel: change notification fires once per
 * real change, a clone carries values but not handlers, and the string indexer returns a
 * property's validation message.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using WeltaRa.Model;
using Xunit;

namespace WeltaRa.Tests
{
    public class ModelTests
    {
        [Fact]
        public void A_changed_property_raises_its_name_once_and_an_equal_value_nothing()
        {
            var model = new UserModel { Name = "Tom" };
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            model.Name = "Ann";
            // Assigning the same value again raises nothing, so "Name" appears only once.
            model.Name = "Ann";
            model.IsSelected = true;
            Assert.Equal(new[] { "Name", "IsSelected" }, raised);
        }

        [Fact]
        public void A_clone_carries_no_handlers()
        {
            var model = new AssetModel { Name = "a.jpg" };
            var raised = 0;
            model.PropertyChanged += (s, e) => raised++;
            // Renaming the clone must neither reach the original's handler nor change the
            // original's Name.
            var clone = (AssetModel)model.Clone();
            clone.Name = "b.jpg";
            Assert.Equal(0, raised);
            Assert.Equal("a.jpg", model.Name);
        }

        private class NamedModel : BaseModel
        {
            [Required(ErrorMessage = "名称不能为空")]
            public string Name { get; set; }
        }

        [Fact]
        public void A_property_reports_its_own_validation_error()
        {
            var model = new NamedModel();
            // While Name is null the indexer gives the Required message; once valid it gives an
            // empty string, not null.
            Assert.Equal("名称不能为空", model["Name"]);
            model.Name = "Tom";
            Assert.Equal("", model["Name"]);
        }
    }
}
