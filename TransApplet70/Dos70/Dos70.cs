/*
 * Builds one shared set of image-processing components and hands all work to a batch runner,
 * offering a small command-style interface. A constructor stores or creates a text box for
 * messages and then calls init, which builds the components in dependency order. The same packet,
 * preprocessing, processing, reduction and signature filter objects are passed to several
 * consumers, so those consumers share their state. Run, open, save, load and the path methods
 * forward to the batch object, and ImageFinderForDos chains open and run. Messages collect in the
 * text box and can be read back as one string.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;

using Peldador.TransApplet70.ImagePacket70;

using Peldador.TransApplet70.Input70;
using Peldador.TransApplet70.VideoInput70;

using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.UnsupervisedFilter70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.NeuralNet70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImagePreProcessing70;

using Peldador.TransApplet70.Counting70;
using Peldador.TransApplet70.TrackingAuto70;
using Peldador.TransApplet70.Analysis70;
using Peldador.TransApplet70.OutputTracking70;

using Peldador.TransApplet70.Batch70;
using Peldador.TransApplet70.TransAppletParameters;

namespace Peldador.TransApplet70.Dos70
{
	/// <summary>
	/// Summary description for Dos70.
	/// </summary>
	public class Dos70
	{
		
		/// <summary>
		/// Every component built in init writes to this same box; the parameterless constructor
		/// makes an unshown one so text can still be read back through toString.
		/// </summary>
		internal RichTextBox display;
		
		public ImageSignature imageSignature;
		public ImageSignature imageSignature1;
		public Results_1N.Results_1N results_1N;
		public Input70.Input70 input;
		public ImageSignatureFilter signatureFilter;
		
		public ImagePacket70.ImagePacket70 imagePacket;
		public TranaAppletParameters tranAppletPara;
		public ImagePreProcessing70.ImagePreProcessing70 imagePreProcessingFilter;
		public ImageProcessing70.ImageProcessing70 imageProcessingFilter;
		
		public ReductionFilter70.ReductionFilter70 reductionFilter;
		public UnsupervisedFilter unsupervisedFilter;
		public BioFilter bioFilter;
		public NeuralFilter neuralFilter;
		public ImageLibrary imageLibrary;
		public NeuralNet70.NeuralNet70 neuralNetFilter;

		public Counting70.Counting70 counting;
		public TrackingAuto70.TrackingAuto70 autoTracking;
		
		public Analysis analysis;
		public Batch70.Batch70 batch70;
		
		private MessageWindow msg;
		/// <summary>
		/// Set to false only when init catches an exception; nothing in this class reads it.
		/// </summary>
		private bool status = true;
		
		/// <summary>
		/// Created by a field initializer, so it already exists when init passes it to the tracking
		/// component.
		/// </summary>
		public Peldador.TransApplet70.VideoInput70.VideoInput70 aviVideo70 = new Peldador.TransApplet70.VideoInput70.VideoInput70();
		public OutputTracking70.OutputTracking70 ott70 = new OutputTracking70.OutputTracking70();
		
		
		public Dos70(RichTextBox display1)
		{
			display = display1;
			msg = new MessageWindow(display1);
			// The result of init is discarded, so a failed setup shows only as exception text in
			// display and in the status field.
			init();
		}
		
		public Dos70()
		{
			display = new RichTextBox();
			msg = new MessageWindow(display);
		
			init();
		}
		
		/// <summary>
		/// Order matters because each constructor receives objects built on earlier lines: the
		/// signature filter needs the packet and the three filters before it, and batch70 needs
		/// nearly everything. If a constructor throws, the exception text goes to display and every
		/// field assigned after that line stays null.
		/// </summary>
		private bool init()
		{
			
			try{
			
			imageSignature = new ImageSignature();
			imageSignature1 = new ImageSignature();
			
			results_1N = new Results_1N.Results_1N(display);
			
			input = new Input70.Input70(display);
			imagePacket =new ImagePacket70.ImagePacket70();
			
			tranAppletPara = new TranaAppletParameters();
			
			imagePreProcessingFilter = new ImagePreProcessing70.ImagePreProcessing70(display);
			imageProcessingFilter = new ImageProcessing70.ImageProcessing70();
			
			reductionFilter = new ReductionFilter70.ReductionFilter70();
			
			signatureFilter = new ImageSignatureFilter(display, imagePacket, imagePreProcessingFilter, imageProcessingFilter, reductionFilter);
			
			unsupervisedFilter = new UnsupervisedFilter(signatureFilter, display);
			
			bioFilter = new BioFilter(signatureFilter, display);
			neuralFilter = new NeuralFilter(signatureFilter, bioFilter, display);
            imageLibrary = new ImageLibrary(display);
            neuralNetFilter = new NeuralNet70.NeuralNet70(display, imagePacket, reductionFilter, signatureFilter, bioFilter, neuralFilter);

            counting = new Counting70.Counting70(display, imageProcessingFilter, reductionFilter);
			autoTracking = new TrackingAuto70.TrackingAuto70(imageProcessingFilter, reductionFilter, ott70, display);
			
			analysis = new Analysis(display);
			
			batch70 = new Batch70.Batch70(display, imageSignature, results_1N, imagePreProcessingFilter, imageProcessingFilter, reductionFilter, signatureFilter, unsupervisedFilter, bioFilter, neuralFilter, neuralNetFilter, tranAppletPara);
			
			
			}
			catch (Exception ex) {
				msg.appendText(ex.ToString() + "\n");
				
				status = false;
				return false;
			}
			return true;
		}
		
		public bool run(){
            return batch70.run();
		}
		
		public bool open(int i){
			return batch70.open(i);
		}
		
		public bool save(int i){
			return batch70.save(i);
		}
		
		public bool load(){
			return batch70.load();
		}
		
		/// <summary>
		/// Opens entry i and runs only if that succeeds, so a false result can come from either
		/// step and the caller cannot tell which.
		/// </summary>
		public bool ImageFinderForDos(int i){
			
			if (!open(i)) {
					return false;
			}
			
			
			return  run();
			
		}
		
		/// <summary>
		/// Returns all message text collected so far, not a description of the object; the
		/// lowercase name means it does not override Object.ToString.
		/// </summary>
		public string toString() {
			return display.Text;
		}
		
		
		public string getFilePath() {
			return batch70.getFilePath();	
		}
		
		public bool setFilePath(string s){
			return batch70.setFilePath(s);
		}
		
		
		
	}
	
}
