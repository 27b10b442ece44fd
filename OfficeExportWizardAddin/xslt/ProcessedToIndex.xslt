<?xml version="1.0"?>
<!-- The contents, contents.html: each slide's number and title, linked to its page -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" exclude-result-prefixes="xsi">
	<xsl:include href="Parts.xslt"/>
	<xsl:variable name="images" select="'none'"/>
	<xsl:variable name="notes" select="false()"/>

	<xsl:template match="/">
		<xsl:call-template name="page">
			<xsl:with-param name="title" select="concat(*/Meta/Title, ': Contents')"/>
			<xsl:with-param name="body">
				<h1>Contents</h1>
				<ul>
					<xsl:for-each select="*/PartList/anyType[@xsi:type = 'Slide']">
						<li><a href="slide{@SlideNum}.html"><xsl:value-of select="concat(@SlideNum, '. ', @SlideTitle)"/></a></li>
					</xsl:for-each>
				</ul>
				<p><a href="index.html">Start</a></p>
			</xsl:with-param>
		</xsl:call-template>
	</xsl:template>
</xsl:stylesheet>
