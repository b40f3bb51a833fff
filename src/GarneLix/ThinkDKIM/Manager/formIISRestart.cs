/*
 * Runs a modal restart of the IIS Admin Service on a BackgroundWorker. DoWork notes which
 * dependent services are running, stops the service (which also stops those dependents), starts
 * the service again and then restarts the noted dependents. Status messages reach the label
 * through ProgressChanged on the UI thread. On completion the dialog result is set, and
 * Core.RequiresIISRestart is cleared only on success. With no ControlBox, the user cannot close
 * the form while the work runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.ServiceProcess;
using System.Windows.Forms;

namespace GarneLix.ThinkDKIM.Manager
{
	/// <summary>
	/// Restarts the IIS Admin Service and the services that depend on it, so that the SMTP
	/// service reads the changed DKIM settings
	/// </summary>
	public class formIISRestart : Form
	{
		private const string SERVICE_NAME = "IISADMIN";

		/// <summary>
		/// How long each service may take to stop or start
		/// </summary>
		private static readonly TimeSpan SERVICE_TIMEOUT = TimeSpan.FromMinutes(2);

		private Label labelStatus;
		private ProgressBar progressBar;
		private BackgroundWorker backgroundWorker;

		public formIISRestart()
		{
			InitializeComponent();
		}

		private void formIISRestart_Shown(object sender, EventArgs e)
		{
			// Starting on Shown means the form is already visible when the work begins and later
			// closes it by setting DialogResult.
			backgroundWorker.RunWorkerAsync();
		}

		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			using (var service = new ServiceController(SERVICE_NAME))
			{
				// DependentServices lists the services that depend on this one in the order they
				// are stopped, so the running ones are started again in reverse.
				var running = new List<ServiceController>();
				foreach (ServiceController dependent in service.DependentServices)
				{
					if (dependent.Status == ServiceControllerStatus.Running)
						running.Insert(0, dependent);
				}

				// A service that is already stopped is only started.
				if (service.Status != ServiceControllerStatus.Stopped)
				{
					backgroundWorker.ReportProgress(0, "Stopping " + service.DisplayName + " and its dependent services...");
					// Stop stops the dependent services first.
					service.Stop();
					// WaitForStatus throws once SERVICE_TIMEOUT passes, and the exception reaches
					// RunWorkerCompleted as e.Error.
					service.WaitForStatus(ServiceControllerStatus.Stopped, SERVICE_TIMEOUT);
				}

				StartService(service);
				// Dependents that were not running before the restart stay stopped.
				foreach (ServiceController dependent in running)
					StartService(dependent);
			}
		}

		private void StartService(ServiceController service)
		{
			backgroundWorker.ReportProgress(0, "Starting " + service.DisplayName + "...");
			service.Start();
			service.WaitForStatus(ServiceControllerStatus.Running, SERVICE_TIMEOUT);
		}

		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// This handler runs on the UI thread, so it can set the label; only UserState is
			// shown, and the percentage is unused.
			labelStatus.Text = (string)e.UserState;
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Cancel tells the caller the restart failed, and RequiresIISRestart stays set.
				DialogResult = DialogResult.Cancel;
				return;
			}

			Core.RequiresIISRestart = false;
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			labelStatus = new Label();
			progressBar = new ProgressBar();
			backgroundWorker = new BackgroundWorker();
			SuspendLayout();

			labelStatus.AutoEllipsis = true;
			labelStatus.Location = new Point(12, 12);
			labelStatus.Name = "labelStatus";
			labelStatus.Size = new Size(376, 20);
			labelStatus.Text = "Restarting IIS...";

			progressBar.Location = new Point(15, 38);
			progressBar.Name = "progressBar";
			progressBar.Size = new Size(370, 18);
			progressBar.Style = ProgressBarStyle.Marquee;

			backgroundWorker.WorkerReportsProgress = true;
			backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
			backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
			backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(400, 70);
			ControlBox = false;
			Controls.Add(labelStatus);
			Controls.Add(progressBar);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "formIISRestart";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "IIS Restart";
			Shown += new EventHandler(formIISRestart_Shown);
			ResumeLayout(false);
		}
	}
}
