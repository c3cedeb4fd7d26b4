/*
 * Builds a vertical list of RadioButtonTemplate children from ItemsSource and keeps one of them
 * checked in step with the two-way bindable SelectedRadioButtonId. Each item's text and id are
 * read by reflection, using the property names held in TextProperty and IdProperty, so those names
 * must be set before ItemsSource. Replacing ItemsSource unhooks and drops the old buttons, then
 * builds new ones. A checked button unchecks the others and writes its id back, while an id set
 * from outside checks the matching button. The shared _isSetDefaultValue flag stops these two
 * paths from re-entering each other.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Collections.ObjectModel;

using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Controls.RadioButton
{
    [ExcludeFromCodeCoverage]
    public class RadioButtonGroup : StackLayout
    {
        public ObservableCollection<RadioButtonTemplate> RadioButtons { get; set; }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(propertyName: "ItemsSource", returnType: typeof(IEnumerable),
            declaringType: typeof(RadioButtonGroup), propertyChanged: OnItemsSourceChanged);

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static readonly BindableProperty SelectedRadioButtonIdProperty = BindableProperty.Create(propertyName: "SelectedRadioButtonId", returnType: typeof(int),
            declaringType: typeof(RadioButtonGroup), defaultValue: 0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnSelectedIndexChanged);

        public int SelectedRadioButtonId
        {
            get { return (int)GetValue(SelectedRadioButtonIdProperty); }
            set { SetValue(SelectedRadioButtonIdProperty, value); }
        }

        public string TextProperty { get; set; }
        public string IdProperty { get; set; }

        /// <summary>
        /// This flag is true while OnCheckedChanged updates buttons and the id, so the nested
        /// CheckedChanged events and the id's change callback return at once.
        /// </summary>
        private bool _isSetDefaultValue;

        public RadioButtonGroup()
        {
            RadioButtons = new ObservableCollection<RadioButtonTemplate>();
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var radioButtonGroup = bindable as RadioButtonGroup;

            foreach (var radioButton in radioButtonGroup.RadioButtons)
            {
                // Unhooking the handler before clearing stops the discarded buttons from still
                // calling into this group.
                radioButton.CheckedChanged -= (radioButtonGroup.OnCheckedChanged);
            }

            radioButtonGroup.RadioButtons.Clear();
            radioButtonGroup.Children.Clear();

            if (radioButtonGroup.ItemsSource == null) return;

            // Only the first item's runtime type is used to find both properties, so items of
            // another type may lack them and get no Text or Id.
            Type type = radioButtonGroup.ItemsSource?.Cast<object>().FirstOrDefault()?.GetType();
            var pTextI = type?.GetRuntimeProperty(radioButtonGroup.TextProperty);
            var pIdI = type?.GetRuntimeProperty(radioButtonGroup.IdProperty);


            foreach (dynamic item in radioButtonGroup.ItemsSource)
            {
                var radioButton = new RadioButtonTemplate
                {
                    Text = pTextI?.GetValue(item),
                    Id = pIdI?.GetValue(item)
                };


                radioButton.CheckedChanged += radioButtonGroup.OnCheckedChanged;

                radioButtonGroup.RadioButtons.Add(radioButton);
                radioButtonGroup.Children.Add(radioButton);
            }
        }

        private void OnCheckedChanged(object sender, bool e)
        {
            if (_isSetDefaultValue) return;

            _isSetDefaultValue = true;

            try
            {
                var control = sender as RadioButtonTemplate;

                // An uncheck matters only for the selected button. For example, if the user
                // unchecks selected id 3, the loop below checks it again, so a click cannot clear
                // the selection. An uncheck of any other button is ignored.
                if (!e && control.Id != SelectedRadioButtonId) return;
 
                foreach (var rbc in RadioButtons)
                {
                    if (!control.Id.Equals(rbc.Id))
                    {
                        rbc.IsChecked = false;
                        continue;
                    }

                    // Writing the id runs OnSelectedIndexChanged, which returns early because the
                    // guard is set.
                    if (SelectedRadioButtonId != rbc.Id)
                    {
                        SelectedRadioButtonId = rbc.Id;
                    }

                    if (!e)
                    {
                        rbc.IsChecked = true;
                    }
                }


            }
            catch
            {
                // Ignore
            }
            finally
            {
                _isSetDefaultValue = false;
            }
        }

        private static void OnSelectedIndexChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // An id of -1 leaves the current checks untouched.
            if ((int)newvalue == -1) return;

            var radioButtonGroup = bindable as RadioButtonGroup;

            if (radioButtonGroup._isSetDefaultValue) return;



            foreach (var rbc in radioButtonGroup.RadioButtons)
            {
                // This loop only checks the matching button and unchecks none. The others are
                // cleared only if setting IsChecked raises CheckedChanged into OnCheckedChanged.
                if (rbc.Id == radioButtonGroup.SelectedRadioButtonId && !rbc.IsChecked)
                {
                    rbc.IsChecked = true;
                }
            }
        }
    }
}
