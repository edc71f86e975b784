/*
 * Shows a picker of icons for one kind of control and reports which icon the user chose. The
 * caller creates the form and calls selectImages with the kind. It may then call setSelectedIndex
 * and setTitle, show the dialog, and read selectedIndex and selectedChar after it closes.
 * selectImages must run before setSelectedIndex, because the list is empty until then and any
 * index other than -1 must lie inside the filled list. Each item's image index equals its position
 * in the matching image list, so the OK handler can return that index directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using commComponents.Resources;

namespace commComponents
{
	public class ImageSelector : Form
	{
		/// <summary>
		/// Set by the OK handler to the chosen item's ImageIndex, or to -1 when nothing is
		/// selected; Cancel leaves the previous value. The function-key end item was added without
		/// an image, so its ImageIndex is -1 and choosing it also yields -1.
		/// </summary>
		public int selectedIndex;
		/// <summary>
		/// Assigned only when the current kind is Function, from the resource string
		/// "funct_&lt;index&gt;_val"; for example, picking the icon at index 3 reads "funct_3_val".
		/// For other kinds it keeps whatever value it held before.
		/// </summary>
		public string selectedChar;

		/// <summary>
		/// Remembered by selectImages so the OK handler knows whether to look up a key code.
		/// </summary>
		private TemplateType current_template_type;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView ImageLV;
		private System.Windows.Forms.ImageList LampsList;
		private System.Windows.Forms.ImageList RollersList;
		private System.Windows.Forms.ImageList BlindsList;
		private System.Windows.Forms.ImageList ScenesList;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ImageList FunctsList;

		public ImageSelector()
		{
			InitializeComponent();
		}

		// Метод, выводит в окно набор допустимых картинок
		public void selectImages(TemplateType template_type)
		{
			// Запоминаем текущий тип шаблона
			current_template_type = template_type;

			// Сбрасываем текущий список рисунков
			ImageLV.Items.Clear();

			// Задаем режим обображения крупными пиктограммами
			ImageLV.View = View.LargeIcon;

			// Включаем режим автоматического позиционирования пиктограмм
			ImageLV.AutoArrange = true;

			// Each case points the list view at one image list and adds one item per image, with
			// text from the resource string "<prefix>_<i>" and image index i; Blinds uses the
			// prefix "lam_". Only Function appends an extra item, and it sits last, after all the
			// image items. A kind with no case leaves the list empty.
			switch (template_type)
			{
				// Функциональная клавиша
				case TemplateType.Function:

					// Задаем список пиктограмм
					ImageLV.LargeImageList = FunctsList;

					// Формируем элементы списка
					for (int i = 0; i < FunctsList.Images.Count; i++)
					{
						// Очередная пиктограмма
						ListViewItem LVI = new ListViewItem(Resources.images.ResourceManager.GetString("funct_" + i.ToString()), i);

						// Помещаем в список
						ImageLV.Items.Add(LVI);
					}
					// Добавляем специальный рисунок: "Конец программы"
					ListViewItem LVITem = new ListViewItem(Resources.images.ResourceManager.GetString("funct_END"));

					// Помещаем в список
					ImageLV.Items.Add(LVITem);

					break;

				// Лампа
				case TemplateType.Lamp:

					// Задаем список пиктограмм
					ImageLV.LargeImageList = LampsList;

					// Формируем элементы списка
					for (int i = 0; i < LampsList.Images.Count; i++)
					{
						// Очередная пиктограмма
						ListViewItem LVI = new ListViewItem(Resources.images.ResourceManager.GetString("lamps_" + i.ToString()), i);

						// Помещаем в список
						ImageLV.Items.Add(LVI);
					}

					break;

				// Ролла
				case TemplateType.Roller:

					// Задаем список пиктограмм
					ImageLV.LargeImageList = RollersList;

					// Формируем элементы списка
					for (int i = 0; i < RollersList.Images.Count; i++)
					{
						// Очередная пиктограмма
						ListViewItem LVI = new ListViewItem(Resources.images.ResourceManager.GetString("roll_" + i.ToString()), i);

						// Помещаем в список
						ImageLV.Items.Add(LVI);
					}

					break;


				// Жалюзи
				case TemplateType.Blinds:

					// Задаем список пиктограмм
					ImageLV.LargeImageList = BlindsList;

					// Формируем элементы списка
					for (int i = 0; i < BlindsList.Images.Count; i++)
					{
						// Очередная пиктограмма
						ListViewItem LVI = new ListViewItem(Resources.images.ResourceManager.GetString("lam_" + i.ToString()), i);

						// Помещаем в список
						ImageLV.Items.Add(LVI);
					}

					break;

				// Сцена
				case TemplateType.Scene:

					// Задаем список пиктограмм
					ImageLV.LargeImageList = ScenesList;

					// Формируем элементы списка
					for (int i = 0; i < ScenesList.Images.Count; i++)
					{
						// Очередная пиктограмма
						ListViewItem LVI = new ListViewItem(Resources.images.ResourceManager.GetString("scene_" + i.ToString()), i);

						// Помещаем в список
						ImageLV.Items.Add(LVI);
					}

					break;
			}
		}

		// Установка индекса выбранного рисунка в списке
		public void setSelectedIndex(int index)
		{
			// Выбранный пункт должен быть выделен
			if (index != -1)
				ImageLV.Items[index].Selected = true;
			
			// Иначе сбрасываем выделение 
			else
				ImageLV.SelectedItems.Clear();
		}

		// Метод задает новое название окна
		public void setTitle(String name)
		{
			// Overwrites the caption that InitializeComponent sets.
			this.Text = name;
		}

		// Обработчик кнопки "OK"
		private void okButton_Click(object sender, EventArgs e)
		{
			// Если что-то выбрано
			if (ImageLV.SelectedItems.Count > 0)
			{
				// Выбираем индекс
				selectedIndex = ImageLV.SelectedItems[0].ImageIndex;

				// Если это функциональная клавиша
				if (current_template_type == TemplateType.Function)
				{
					// Выбираем код функциональной клавиши
					selectedChar = Resources.images.ResourceManager.GetString("funct_" + ImageLV.SelectedItems[0].ImageIndex.ToString() + "_val");

					// Если это последняя картинка (заглушка "Конец программы")
					if (ImageLV.SelectedItems[0].ImageIndex >= ImageLV.Items.Count - 1) 
					
						// Возвращаем индекс = -1, указывая пустое место
						selectedIndex = -1;

				}

				// Возвращает "ОК"
				DialogResult = DialogResult.OK;
			}	
			
			// Если ничего не выбрано
			else 
			{
				// Возвращаем индекс -1, указывая пустое место
				selectedIndex = -1;

				// Возвращаем "Cancel"
				DialogResult = DialogResult.Cancel;
			}
			// Закрываем окно
			this.Close();
		}

		// Обработчик кнопки "Cancel"
		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Возвращаем "Cancel"
			DialogResult = DialogResult.Cancel;

			// Закрываем окно
			this.Close();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
                // The image lists were created with components as their container, so disposing it
                // disposes them as well.
                if (components != null)
                    components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// ImageLV allows only one selection, so SelectedItems[0] in the OK handler is the whole
		/// choice. The list stretches with the form, and the two buttons are anchored bottom-right
		/// so they stay below it when the form is resized.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageSelector));
            this.ImageLV = new System.Windows.Forms.ListView();
            this.LampsList = new System.Windows.Forms.ImageList(this.components);
            this.RollersList = new System.Windows.Forms.ImageList(this.components);
            this.BlindsList = new System.Windows.Forms.ImageList(this.components);
            this.ScenesList = new System.Windows.Forms.ImageList(this.components);
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.FunctsList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // ImageLV
            // 
            this.ImageLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ImageLV.Location = new System.Drawing.Point(12, 12);
            this.ImageLV.MultiSelect = false;
            this.ImageLV.Name = "ImageLV";
            this.ImageLV.Size = new System.Drawing.Size(532, 483);
            this.ImageLV.TabIndex = 0;
            this.ImageLV.UseCompatibleStateImageBehavior = false;
            // 
            // LampsList
            // 
            this.LampsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("LampsList.ImageStream")));
            this.LampsList.TransparentColor = System.Drawing.Color.Transparent;
            this.LampsList.Images.SetKeyName(0, "lamp_1_off_g.png");
            this.LampsList.Images.SetKeyName(1, "lamp_2_g.png");
            this.LampsList.Images.SetKeyName(2, "lamp_3_g.png");
            this.LampsList.Images.SetKeyName(3, "lamp_4_g.png");
            this.LampsList.Images.SetKeyName(4, "lamp_5_g.png");
            this.LampsList.Images.SetKeyName(5, "lamp_6_g.png");
            this.LampsList.Images.SetKeyName(6, "lamp_7_g.png");
            this.LampsList.Images.SetKeyName(7, "lamp_8_g.png");
            this.LampsList.Images.SetKeyName(8, "lamp_9_g.png");
            this.LampsList.Images.SetKeyName(9, "lamp_10_g.png");
            this.LampsList.Images.SetKeyName(10, "lamp_11_g.png");
            this.LampsList.Images.SetKeyName(11, "lamp_12_g.png");
            this.LampsList.Images.SetKeyName(12, "lamp_13_g.png");
            this.LampsList.Images.SetKeyName(13, "lamp_14_g.png");
            this.LampsList.Images.SetKeyName(14, "lamp_15_g.png");
            this.LampsList.Images.SetKeyName(15, "lamp_16_g.png");
            // 
            // RollersList
            // 
            this.RollersList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RollersList.ImageStream")));
            this.RollersList.TransparentColor = System.Drawing.Color.Transparent;
            this.RollersList.Images.SetKeyName(0, "roll_0_g.png");
            this.RollersList.Images.SetKeyName(1, "roll_1_g.png");
            this.RollersList.Images.SetKeyName(2, "roll_2_g.png");
            this.RollersList.Images.SetKeyName(3, "roll_3_close_g.png");
            this.RollersList.Images.SetKeyName(4, "roll_4_g.png");
            this.RollersList.Images.SetKeyName(5, "lam_2_g.png");
            this.RollersList.Images.SetKeyName(6, "lam_3_g.png");
            this.RollersList.Images.SetKeyName(7, "lam_4_g.png");
            this.RollersList.Images.SetKeyName(8, "lam_0_close_g.png");
            this.RollersList.Images.SetKeyName(9, "lam_1_g.png");
            // 
            // BlindsList
            // 
            this.BlindsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("BlindsList.ImageStream")));
            this.BlindsList.TransparentColor = System.Drawing.Color.Transparent;
            this.BlindsList.Images.SetKeyName(0, "lam_0_close_g.png");
            this.BlindsList.Images.SetKeyName(1, "lam_1_g.png");
            // 
            // ScenesList
            // 
            this.ScenesList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ScenesList.ImageStream")));
            this.ScenesList.TransparentColor = System.Drawing.Color.Transparent;
            this.ScenesList.Images.SetKeyName(0, "scen_0_g.png");
            this.ScenesList.Images.SetKeyName(1, "scen_1_g.png");
            this.ScenesList.Images.SetKeyName(2, "scen_2_g.png");
            this.ScenesList.Images.SetKeyName(3, "scen_3_g.png");
            this.ScenesList.Images.SetKeyName(4, "scen_4_g.png");
            this.ScenesList.Images.SetKeyName(5, "scen_5_g.png");
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.okButton.Location = new System.Drawing.Point(340, 501);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 34);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(444, 501);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 34);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // FunctsList
            // 
            this.FunctsList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FunctsList.ImageStream")));
            this.FunctsList.TransparentColor = System.Drawing.Color.Transparent;
            this.FunctsList.Images.SetKeyName(0, "funct_0.png");
            this.FunctsList.Images.SetKeyName(1, "funct_1.png");
            this.FunctsList.Images.SetKeyName(2, "funct_2.png");
            this.FunctsList.Images.SetKeyName(3, "funct_3.png");
            this.FunctsList.Images.SetKeyName(4, "funct_4.png");
            this.FunctsList.Images.SetKeyName(5, "funct_5.png");
            this.FunctsList.Images.SetKeyName(6, "funct_6.png");
            this.FunctsList.Images.SetKeyName(7, "funct_7.png");
            this.FunctsList.Images.SetKeyName(8, "funct_8.png");
            this.FunctsList.Images.SetKeyName(9, "funct_9.png");
            this.FunctsList.Images.SetKeyName(10, "funct_10.png");
            this.FunctsList.Images.SetKeyName(11, "funct_11.png");
            this.FunctsList.Images.SetKeyName(12, "funct_12.png");
            this.FunctsList.Images.SetKeyName(13, "funct_13.png");
            this.FunctsList.Images.SetKeyName(14, "funct_14.png");
            this.FunctsList.Images.SetKeyName(15, "funct_15.png");
            this.FunctsList.Images.SetKeyName(16, "funct_16.png");
            this.FunctsList.Images.SetKeyName(17, "funct_17.png");
            this.FunctsList.Images.SetKeyName(18, "funct_18.png");
            this.FunctsList.Images.SetKeyName(19, "funct_19.png");
            this.FunctsList.Images.SetKeyName(20, "funct_20.png");
            this.FunctsList.Images.SetKeyName(21, "funct_21.png");
            this.FunctsList.Images.SetKeyName(22, "funct_22.png");
            this.FunctsList.Images.SetKeyName(23, "funct_23.png");
            this.FunctsList.Images.SetKeyName(24, "funct_24.png");
            this.FunctsList.Images.SetKeyName(25, "funct_25.png");
            this.FunctsList.Images.SetKeyName(26, "funct_26.png");
            this.FunctsList.Images.SetKeyName(27, "funct_27.png");
            this.FunctsList.Images.SetKeyName(28, "funct_28.png");
            this.FunctsList.Images.SetKeyName(29, "funct_29.png");
            this.FunctsList.Images.SetKeyName(30, "funct_30.png");
            this.FunctsList.Images.SetKeyName(31, "funct_31.png");
            this.FunctsList.Images.SetKeyName(32, "funct_32.png");
            this.FunctsList.Images.SetKeyName(33, "funct_33.png");
            this.FunctsList.Images.SetKeyName(34, "funct_34.png");
            this.FunctsList.Images.SetKeyName(35, "funct_35.png");
            // 
            // ImageSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 542);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.ImageLV);
            this.Name = "ImageSelector";
            this.Text = "ImageSelector";
            this.ResumeLayout(false);

		}
	}
	
}
